/*
 * Sends one reliable Cl2Rc_AddToGroupSuccess request carrying a single id to the reception
 * connection. The handler's start step does no local work and just reports success.
 */
using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.Operations {
	public class Cl2Rc_AddToGroupSuccess : Common.Operations.Cl2Rc_AddToGroupSuccess {
 
		/// <summary>
		/// Returns the handler whether or not RequestOperation accepted it.
		/// </summary>
		public static Handler SendRequest(Reseption.Rc rc, int iId,
			System.Action<IOperationHandler, EOpRet> callback = null) {
			var handler = new Handler(rc);
 
			handler.Request.m_id = iId;
 
			rc.RequestOperation(EType.Cl2Rc_AddToGroupSuccess, handler, callback, true);
 
			return handler;
		}
 
		public class Handler : ClBaseOperationHandler<Request, Response> {
 
			private Reseption.Rc m_rc;
 
			public Handler(Reseption.Rc rc) :
				base(new Request(), new Response()) {
				m_rc = rc;
			}
 
			public override EOpRet OnStart() {
				return EOpRet.SUCCESS;
			}
 
		}
 
	}
}

using System;
using MMO.Common;
using MMO.Common.Operations;
using MMO.Client.Unity.Reseption;

namespace MMO.Client.Unity.Operations
{
    /// <inheritdoc />
	public class GameRequest : global::MMO.Common.Operations.GameRequest
	{
		/// <summary>
		/// Sends the request
		/// <para>Request for game session ID</para>
		/// </summary>
		/// <param name="rc">PerInstance server data manager</param>
		/// <param name="iSelectedVehicle">Selected vehicle id</param>
		public static Handler SendRequest(Rc rc , int iSelectedVehicle,
			Action<IOperationHandler, EOpRet> callback = null)
		{
			var requestHandler = new Handler(rc);
			requestHandler.Request.m_iVehicleId = iSelectedVehicle; 
			rc.RequestOperation(EType.GameRequest, requestHandler, callback, true);

			return requestHandler;
		}

		/// <inheritdoc />
		public class Handler : ClBaseOperationHandler<Request, Response>
		{
			private Rc m_rc;
			public Handler(Rc rc) : base(new Request(), new Response())
			{
				this.m_rc = rc;
			}

			public override EOpRet OnStart()
			{
				return EOpRet.SUCCESS;
			}
		}
	}
}

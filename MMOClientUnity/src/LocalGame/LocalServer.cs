/*
 * Runs server-side operations inside the client: it registers operations bound to the local peer
 * in its own operations manager and answers each request by dispatching it there. With bToRc it
 * registers login and gold purchase; otherwise only world entry.
 */
using System.Collections.Generic;

using MMO.Common;
using MMO.Client.Unity.LocalGame.RC;

namespace MMO.Client.Unity.LocalGame
{
	public class LocalServer
	{
		public LocalServer( PeerLocalServer peer, bool bToRc )
		{
            if (bToRc)
            {
                m_opManager.Register(new Login(peer));
                m_opManager.Register(new RC.Cl2Sv_BuyGolds(peer));
            }
            else
            {
                m_opManager.Register(new SV.EnterToWorld(peer));
            }
		}
		
		public Dictionary<byte, object> InvokeOp( LocalOperationData od, out ReturnCode returnCode )
		{
			// The raw code is cast to the shared operation type; the return code comes back
			// through the out parameter and the response parameters as the result.
			return m_opManager.OnOperationRequested( (Common.Operations.EType)od.m_customOpCode
                                                    , od.m_customOpParameters
                                                    , out returnCode
			                                 );
		}
		
		private OperationsManager m_opManager = new OperationsManager();
	}
}

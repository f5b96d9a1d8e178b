/*
 * Reports the client's measured ping to each game server, keyed by server name. SendRequest
 * assigns the given dictionary to the Request as is, without copying it, and submits the Handler
 * through rc.RequestOperation. OnStart makes no local change and returns SUCCESS.
 */
using MMO.Client.Unity.Reseption;
using MMO.Common;
using MMO.Common.Operations;
using System;
using System.Collections.Generic;

namespace MMO.Client.Unity.Operations
{
  public class Cl2Rc_UpdateGameServersInfo : MMO.Common.Operations.Cl2Rc_UpdateGameServersInfo
  {
    public static Cl2Rc_UpdateGameServersInfo.Handler SendRequest(
      Rc rc,
      Dictionary<string, int> serverName2Ping,
      Action<IOperationHandler, EOpRet> callback = null)
    {
      Cl2Rc_UpdateGameServersInfo.Handler h = new Cl2Rc_UpdateGameServersInfo.Handler(rc);
      h.Request.m_serversInfo = serverName2Ping;
      rc.RequestOperation(EType.Cl2Rc_UpdateGameServersInfo, h, callback, true);
      return h;
    }

    public class Handler : ClBaseOperationHandler<Request, Response>
    {
      private Rc m_rc;

      public Handler(Rc rc)
        : base(new Request(), new Response())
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

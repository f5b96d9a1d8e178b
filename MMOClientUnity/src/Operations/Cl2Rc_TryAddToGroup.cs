/*
 * Sends a request to add the player with the given id to a group. SendRequest builds the Handler,
 * sets the id and passes it to rc.RequestOperation. OnStart leaves client state alone and returns
 * SUCCESS.
 */
using MMO.Client.Unity.Reseption;
using MMO.Common;
using MMO.Common.Operations;
using System;

namespace MMO.Client.Unity.Operations
{
  public class Cl2Rc_TryAddToGroup : MMO.Common.Operations.Cl2Rc_TryAddToGroup
  {
    public static Cl2Rc_TryAddToGroup.Handler SendRequest(
      Rc rc,
      int iId,
      Action<IOperationHandler, EOpRet> callback = null)
    {
      Cl2Rc_TryAddToGroup.Handler h = new Cl2Rc_TryAddToGroup.Handler(rc);
      h.Request.m_id = iId;
      rc.RequestOperation(EType.Cl2Rc_TryAddToGroup, h, callback, true);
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

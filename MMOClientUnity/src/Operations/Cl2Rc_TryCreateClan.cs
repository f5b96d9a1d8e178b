/*
 * Sends a request to create a clan with a full name and a short name. SendRequest fills the
 * Request and passes the Handler to rc.RequestOperation. OnStart leaves local clan state unchanged
 * and returns SUCCESS.
 */
using MMO.Client.Unity.Reseption;
using MMO.Common;
using MMO.Common.Operations;
using System;

namespace MMO.Client.Unity.Operations
{
  public class Cl2Rc_TryCreateClan : MMO.Common.Operations.Cl2Rc_TryCreateClan
  {
    public static Cl2Rc_TryCreateClan.Handler SendRequest(
      Rc rc,
      string name,
      string shortName,
      Action<IOperationHandler, EOpRet> callback = null)
    {
      Cl2Rc_TryCreateClan.Handler h = new Cl2Rc_TryCreateClan.Handler(rc);
      h.Request.m_name = name;
      h.Request.m_shortName = shortName;
      rc.RequestOperation(EType.Cl2Rc_TryCreateClan, h, callback, true);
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

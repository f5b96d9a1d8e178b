/*
 * Sends an account save or load request of the given kind for a social account id. On error 0 it
 * hands the server's map of other accounts to the Rc.OnReciveOtherAcc listener.
 */
using MMO.Client.Unity.Reseption;
using MMO.Common;
using MMO.Common.Operations;
using System;
using System.Collections.Generic;

namespace MMO.Client.Unity.Operations
{
  public class Cl2Rc_TrySaveLoadAcc : MMO.Common.Operations.Cl2Rc_TrySaveLoadAcc
  {
    public static Cl2Rc_TrySaveLoadAcc.Handler SendRequest(
      Rc rc,
      EAccSynchType type,
      string socialId,
      Action<IOperationHandler, EOpRet> callback = null)
    {
      Cl2Rc_TrySaveLoadAcc.Handler h = new Cl2Rc_TrySaveLoadAcc.Handler(rc);
      h.Request.m_account = socialId;
      h.Request.m_type = (byte) type;
      rc.RequestOperation(EType.Cl2Rc_TrySaveLoadAcc, h, callback, true);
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
        if (this.Response.m_error == 0)
        {
          // The pairs are copied into a new dictionary, so the listener gets a collection that is
          // separate from Response.m_otherAccounts.
          Dictionary<string, string> d = new Dictionary<string, string>();
          foreach (string index in this.Response.m_otherAccounts.Keys)
            d.Add(index, this.Response.m_otherAccounts[index]);
          // With no listener attached, the received accounts are discarded; OnStart returns
          // SUCCESS either way.
          if (this.m_rc.OnReciveOtherAcc != null)
            this.m_rc.OnReciveOtherAcc(d);
        }
        return EOpRet.SUCCESS;
      }
    }
  }
}

/*
 * Sends a request to join a custom game, identified by a guid and a password, through the given
 * Rc. SendRequest creates a Handler, writes both values into its Request and hands it to
 * rc.RequestOperation with the optional callback. It then returns the handler to the caller. When
 * OnStart runs, it changes no local state and reports SUCCESS.
 */
using System;
using MMO.Client.Unity.Reseption;
using MMO.Common;
using MMO.Common.Operations;
using UnityEngine;

namespace MMO.Client.Unity.Operations
{
  public class Cl2Rc_JoinToCustomGame : MMO.Common.Operations.Cl2Rc_JoinToCustomGame
  {
    public static Cl2Rc_JoinToCustomGame.Handler SendRequest(
      Rc rc,
      string guid,
      string passw,
      Action<IOperationHandler, EOpRet> callback = null)
    {
      Cl2Rc_JoinToCustomGame.Handler h = new Cl2Rc_JoinToCustomGame.Handler(rc);
      h.Request.m_guid = guid;
      h.Request.m_password = passw;
      rc.RequestOperation(EType.Cl2Rc_JoinToCustomGame, h, callback, true);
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

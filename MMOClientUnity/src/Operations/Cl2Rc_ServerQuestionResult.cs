/*
 * Sends the client's yes/no answer to a server question, identified by a guid, through
 * rc.RequestOperation. SendRequest fills the Request, passes the optional callback along and
 * returns the handler. OnStart changes no local state and always reports SUCCESS.
 */
using MMO.Client.Unity.Reseption;
using MMO.Common;
using MMO.Common.Operations;
using System;

namespace MMO.Client.Unity.Operations
{
  public class Cl2Rc_ServerQuestionResult : MMO.Common.Operations.Cl2Rc_ServerQuestionResult
  {
    public static Cl2Rc_ServerQuestionResult.Handler SendRequest(
      Rc rc,
      string guid,
      bool result,
      Action<IOperationHandler, EOpRet> callback = null)
    {
      Cl2Rc_ServerQuestionResult.Handler h = new Cl2Rc_ServerQuestionResult.Handler(rc);
      h.Request.m_guid = guid;
      h.Request.m_result = result;
      rc.RequestOperation(EType.Cl2Rc_ServerQuestionResult, h, callback, true);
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

/*
 * Sends a group action, chosen from EGroupAction, to the server. The handler returns success
 * without changing client state.
 */
using System;
using MMO.Common.Operations;
using MMO.Client.Unity.Reseption;
using MMO.Common;

namespace MMO.Client.Unity.Operations
{
    /// <summary>
    /// Запрос от клиента на действие с группой
    /// </summary>
    public class Cl2Rc_GroupAction : MMO.Common.Operations.Cl2Rc_GroupAction
    {
        public class Handler : MMO.Common.Operations.ClBaseOperationHandler<Cl2Rc_GroupAction.Request, Cl2Rc_GroupAction.Response>
        {
            Rc m_rc;

            public Handler(Rc rc)
                : base(new Cl2Rc_GroupAction.Request(), new Cl2Rc_GroupAction.Response())
            {
                m_rc = rc;
            }

            public override EOpRet OnStart()
            {
                return EOpRet.SUCCESS;
            }
        }

        public static Handler SendRequest(Rc rc, EGroupAction eAction, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);

            // Only the action is set, cast to a byte. No other request field is filled here.
            handler.Request.m_action = (byte)eAction;

            rc.RequestOperation(EType.Cl2Rc_GroupAction, handler, callback);
            return handler;
        }
    }
}

/*
 * Reports a new client state in a chat channel, together with the id of the last message the
 * client holds. The handler applies nothing locally.
 */
using System;
using MMO.Common.Operations;
using MMO.Client.Unity.Reseption;
using MMO.Common;

namespace MMO.Client.Unity.Operations
{
    /// <summary>
    /// Запрос от клиента на смену состояния в канале чата
    /// </summary>
    public class Cl2Rc_ChatState : MMO.Common.Operations.Cl2Rc_ChatState
    {
        public class Handler : MMO.Common.Operations.ClBaseOperationHandler<Cl2Rc_ChatState.Request, Cl2Rc_ChatState.Response>
        {
            public Handler(Rc rc)
                : base(new Cl2Rc_ChatState.Request(), new Cl2Rc_ChatState.Response())
            {
            }

            public override EOpRet OnStart()
            {
                return EOpRet.SUCCESS;
            }
        }

        /// <summary>
        /// The state is sent as a byte and iLastMsg goes into m_iMessageId. The callback, if given,
        /// is passed straight to Rc.RequestOperation.
        /// </summary>
        public static Handler SendRequest(Rc rc, int iChannelId, EChatSatet state, int iLastMsg,  Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);

            handler.Request.m_iChatChannelId = iChannelId;
            handler.Request.m_state = (byte)state;
            handler.Request.m_iMessageId = iLastMsg;

            rc.RequestOperation(EType.Cl2Rc_ChatState, handler, callback);
            return handler;
        }
    }
}

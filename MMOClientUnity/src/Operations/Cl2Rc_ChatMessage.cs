/*
 * Sends a chat message of a given type to a chat channel. The handler leaves client state
 * untouched and returns success.
 */
using System;
using MMO.Common.Operations;
using MMO.Client.Unity.Reseption;
using MMO.Common;

namespace MMO.Client.Unity.Operations
{
    /// <summary>
    /// Запрос от клиента на отправку сообщения в чат
    /// </summary>
    public class Cl2Rc_ChatMessage : MMO.Common.Operations.Cl2Rc_ChatMessage
    {
        public class Handler : MMO.Common.Operations.ClBaseOperationHandler<Cl2Rc_ChatMessage.Request, Cl2Rc_ChatMessage.Response>
        {
            public Handler(Rc rc)
                : base(new Cl2Rc_ChatMessage.Request(), new Cl2Rc_ChatMessage.Response())
            {
            }

            public override EOpRet OnStart()
            {
                return EOpRet.SUCCESS;
            }
        }

        public static Handler SendRequest(Rc rc, int iChannelId, EChatMessageType eType, string message, Action<IOperationHandler, EOpRet> callback = null)
        {
            // A message longer than 250 characters is cut to its first 250. For example, a
            // 300-character text is sent as characters 0 to 249. A null message throws here,
            // before any handler exists.
            if (message.Length > 250) message = message.Substring(0, 250);
            Handler handler = new Handler(rc);

            // The enum is cast to a byte for the request, so only values that fit in a byte are
            // sent unchanged.
            handler.Request.m_type = (byte)eType;
            handler.Request.m_iChannelId = iChannelId;
            handler.Request.m_message = message;

            rc.RequestOperation(EType.Cl2Rc_ChatMessage, handler, callback);
            return handler;
        }
    }
}

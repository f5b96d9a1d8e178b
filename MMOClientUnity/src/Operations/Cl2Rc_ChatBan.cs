/*
 * Sends a chat ban request for a named user in a chat channel, with the ban length in hours and an
 * account id. The handler's OnStart changes no client state, so the outcome reaches the caller
 * only through the callback or the returned handler's Response.
 */
using System;
using MMO.Common.Operations;
using MMO.Client.Unity.Reseption;
using MMO.Common;

namespace MMO.Client.Unity.Operations
{
    /// <summary>
    /// Запрос от клиента на блокировку чата для пользователя
    /// </summary>
    public class Cl2Rc_ChatBan : MMO.Common.Operations.Cl2Rc_ChatBan
    {
        public class Handler : MMO.Common.Operations.ClBaseOperationHandler<Cl2Rc_ChatBan.Request, Cl2Rc_ChatBan.Response>
        {
            public Handler(Rc rc)
                : base(new Cl2Rc_ChatBan.Request(), new Cl2Rc_ChatBan.Response())
            {
            }

            public override EOpRet OnStart()
            {
                return EOpRet.SUCCESS;
            }
        }

        /// <summary>
        /// Each argument is copied unchanged into the request. No range check is made here on
        /// iHours, the channel or the account id.
        /// </summary>
        public static Handler SendRequest(Rc rc, int iChannel, string strName, string strMessage, int iHours, int iAccId, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);

            handler.Request.m_userName = strName;
            handler.Request.m_iChannelId = iChannel;
            handler.Request.m_message = strMessage;
            handler.Request.m_iHours = iHours;
            handler.Request.m_iAccId = iAccId;

            rc.RequestOperation(EType.Cl2Rc_ChatBan, handler, callback);
            return handler;
        }
    }
}

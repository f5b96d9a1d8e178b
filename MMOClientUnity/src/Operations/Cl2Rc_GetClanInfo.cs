/*
 * Requests details of a clan by id. The reply is stored on Rc only when it concerns the user's own
 * clan; otherwise it is reachable only through the handler.
 */
using System;
using MMO.Common.Operations;
using MMO.Client.Unity.Reseption;
using MMO.Common;

namespace MMO.Client.Unity.Operations
{
    /// <summary>
    /// Запрос информации о клане с определенным ID
    /// </summary>
    public class Cl2Rc_GetClanInfo : MMO.Common.Operations.Cl2Rc_GetClanInfo
    {
        public class Handler : MMO.Common.Operations.ClBaseOperationHandler<Cl2Rc_GetClanInfo.Request, Cl2Rc_GetClanInfo.Response>
        {
            Rc m_rc;

            public Handler(Rc rc)
                : base(new Cl2Rc_GetClanInfo.Request(), new Cl2Rc_GetClanInfo.Response())
            {
                m_rc = rc;
            }

            public override EOpRet OnStart()
            {
                // Compares the requested id, not an id from the reply, against m_rc.ClanId. For
                // example, asking for clan 7 while ClanId is 7 stores the Response object itself
                // as ClanInfo, while asking for clan 8 stores nothing.
                if (Request.m_clanId == m_rc.ClanId)
                {
                    m_rc.ClanInfo = Response;
                }
                return EOpRet.SUCCESS;
            }
        }

        public static Handler SendRequest(Rc rc, int clanId, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);
            handler.Request.m_clanId = clanId;
            rc.RequestOperation(EType.Cl2Rc_GetClanInfo, handler, callback);
            return handler;
        } //SendRequest()
    }
}

/*
 * Requests the list of top clans. When the reply is handled, the reply's clan collection is
 * assigned to Rc.Instance.TopClans.
 */
using System;
using MMO.Common.Operations;
using MMO.Client.Unity.Reseption;
using MMO.Common;

namespace MMO.Client.Unity.Operations
{
    /// <summary>
    /// Запрос от клиента информации о топ кланах
    /// </summary>
    public class Cl2Rc_GetTopClans : MMO.Common.Operations.Cl2Rc_GetTopClans
    {
        public class Handler : MMO.Common.Operations.ClBaseOperationHandler<Cl2Rc_GetTopClans.Request, Cl2Rc_GetTopClans.Response>
        {
            Rc m_rc;

            public Handler(Rc rc)
                : base(new Cl2Rc_GetTopClans.Request(), new Cl2Rc_GetTopClans.Response())
            {
                m_rc = rc;
            }

            public override EOpRet OnStart()
            {
                // The collection is assigned as is, with no success check, so an empty reply
                // empties TopClans. The singleton is written, not m_rc.
                Rc.Instance.TopClans = Response.m_clans;
                return EOpRet.SUCCESS;
            }
        }

        public static Handler SendRequest(Rc rc, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);

            rc.RequestOperation(EType.Cl2Rc_GetTopClans, handler, callback);
            return handler;
        }
    }
}

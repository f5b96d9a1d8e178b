/*
 * Builds and sends a VIP purchase request through the connection object Rc. On a successful reply
 * it copies the returned gold, money and VIP end time into that same Rc. SendRequest fills the
 * request and passes the handler to Rc.RequestOperation, and OnStart then applies the response.
 */
using System;
using MMO.Common.Operations;
using MMO.Client.Unity.Reseption;
using MMO.Common;
using MMO.Common.Utils;

namespace MMO.Client.Unity.Operations
{
    public class Cl2Rc_BuyVip : MMO.Common.Operations.Cl2Rc_BuyVip
    {
        public class Handler : MMO.Common.Operations.ClBaseOperationHandler<Cl2Rc_BuyVip.Request, Cl2Rc_BuyVip.Response>
        {
            private Rc m_rc;
            /// <summary>
            /// Each handler gets its own fresh Request and Response objects, so one handler carries
            /// exactly one operation.
            /// </summary>
            public Handler(Rc rc)
                : base(new Cl2Rc_BuyVip.Request(), new Cl2Rc_BuyVip.Response())
            {
                m_rc = rc;
            }

            public override EOpRet OnStart()
            {
                // When m_bSuccess is false nothing on Rc changes. On success the three values are
                // overwritten as absolute amounts, not added to the old ones.
                if (Response.m_bSuccess)
                {
                    m_rc.Golds = Response.m_golds;
                    m_rc.Money = Response.m_money;
                    m_rc.VipEndSecondsTime = Response.m_vipTimeEndSeconds;
                }
                return EOpRet.SUCCESS;
            }
        }

        public static Handler SendRequest(Rc rc, string storeId, string orderId, string transactionId, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);

            // The store id is sent hashed together with the session token. For example, token "t1"
            // and store id "vip" hash the string "t1vip". The order and transaction ids are sent
            // as given.
            handler.Request.m_storeId = MMO.Common.Utils.String.Hash(rc.Token + storeId);
            handler.Request.m_order = orderId;
            handler.Request.m_transaction = transactionId;

            rc.RequestOperation(EType.Cl2Rc_BuyVip, handler, callback);
            return handler;
        }
    }
}

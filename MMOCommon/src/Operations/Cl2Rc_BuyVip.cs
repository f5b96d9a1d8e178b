/*
 * Defines the message pair for Cl2Rc_BuyVip. The request carries order, transaction, token and
 * store id strings. The response reports success, golds and money, and the VIP end time in
 * seconds.
 */
using Salar.Bois;

namespace MMO.Common.Operations
{
    public class Cl2Rc_BuyVip : BaseOperation
    {
        public class Request : OperationData
        {
            public string m_order;
            public string m_transaction;
            public string m_token;
            public string m_storeId;
        }

        public class Response : OperationData
        {
            public bool m_bSuccess;
            public int m_golds;
            public int m_money;
            public int m_vipTimeEndSeconds;
        }

        public override EType OpType
        {
            get { return EType.Cl2Rc_BuyVip; }
        }
    }
}

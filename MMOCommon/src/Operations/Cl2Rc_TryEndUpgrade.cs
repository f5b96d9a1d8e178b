/*
 * Operation finishing an upgrade on an item, with an upgrade type byte and a flag for paying with
 * money; the response returns a code byte and a money amount.
 */
using System;
using MMO.DbProxy;
namespace MMO.Common.Operations
{
    public class Cl2Rc_TryEndUpgrade : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Rc_TryEndUpgrade; }
        }
        public class Request : OperationData
        {
            public Int32 m_itemId;
            public byte m_upgrateType;
            public bool m_useMoney;
        }
        public class Response : OperationData
        {
            public byte m_retCode;
            public Int32 m_money;
        }
    }
}

/*
 * Operation that sends a token and gets back a success flag, money, gold and experience amounts,
 * and a parent token string.
 */
using System;
namespace MMO.Common.Operations
{
    public class Cl2Rc_GetReward : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Rc_GetReward; }
        }

        public class Request : OperationData
        {
            public string m_token;
        }

        public class Response : OperationData
        {
            public bool m_success;
            public Int32 m_money;
            public Int32 m_gold;
            public Int32 m_xp;
            public string m_parentToken;
        }
    }
}

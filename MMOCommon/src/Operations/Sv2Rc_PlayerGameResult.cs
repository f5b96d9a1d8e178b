/*
 * Operation sending one account's result for a game token: kills, added gold, money and
 * experience, and place, the same fields as the PlayerGameResult message.
 */
namespace MMO.Common.Operations
{
    public class Sv2Rc_PlayerGameResult : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Sv2Rc_PlayerGameResult; }
        }
        public class Request : OperationData
        {
            public string m_gameToken;
            public int m_accountId;
            public int m_kills;
            public int m_addGolds;
            public int m_addMoney;
            public int m_addXp;
            public int m_place;
        }
        public class Response : OperationData
        {
        }
    }
}

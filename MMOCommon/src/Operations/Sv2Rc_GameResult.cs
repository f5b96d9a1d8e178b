/*
 * Operation reporting a game's results by token, with gold, experience and respect amounts each
 * held in a map keyed by an Int32 id.
 */
using System;
using System.Collections.Generic;
using MMO.DbProxy;
namespace MMO.Common.Operations
{
    public class Sv2Rc_GameResult : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Sv2Rc_GameResult; }
        }
        public class Request : OperationData
        {
            public Dictionary<Int32, Int32> m_arAddGolds;
            public Dictionary<Int32, Int32> m_arAddXp;
            public string m_gameToken;
            public Dictionary<Int32, Int32> m_respects;
        }
        public class Response : OperationData
        {
        }
    }
}

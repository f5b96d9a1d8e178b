/*
 * Operation with an empty request whose response flattens a leaderboard into fields: names and
 * experience for the top five, for the caller's two neighbours, and the caller's own position and
 * experience.
 */
using MMO.DbProxy;
namespace MMO.Common.Operations
{
    public class Cl2Rc_GetTopInfo : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Rc_GetTopInfo; }
        }
        public class Request : OperationData
        {
        }
        public class Response : OperationData
        {
            public bool m_success;
            public string m_topName1;
            public string m_topName2;
            public string m_topName3;
            public string m_topName4;
            public string m_topName5;
            /// <summary>
            /// PlusOne and MinusOne names pair with the matching Xp fields, the same way m_topName1
            /// pairs with m_topXp1.
            /// </summary>
            public string m_myPlusOneName;
            public string m_myMinusOneName;
            public int m_topXp1;
            public int m_topXp2;
            public int m_topXp3;
            public int m_topXp4;
            public int m_topXp5;
            public int m_myPlusOneXp;
            public int m_myMinusOneXp;
            public int m_myPos;
            public int m_myXp;
        }
    }
}

/*
 * Operation reporting a cheat type byte for an item at a position; the response returns one
 * correctness flag.
 */
namespace MMO.Common.Operations
{
    public class Cl2Sv_CheatsDetected : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Sv_CheatsDetected; }
        }
        public class Request : OperationData
        {
            public int m_itemId;
            public byte m_cheatType;
            public float m_fPosX;
            public float m_fPosY;
            public float m_fPosZ;
        }
        public class Response : OperationData
        {
            public bool m_bIsCorrect;
        }
    }
}

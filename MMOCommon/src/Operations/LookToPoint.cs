/*
 * Operation turning an item, given by id and type byte, toward a target point; the response is
 * empty.
 */
namespace MMO.Common.Operations
{
    public class LookToPoint : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.LookToPoint; }
        }
        public class Request : OperationData
        {
            public int m_itemId;
            public byte m_itemType;
            public float m_fTargetPosX;
            public float m_fTargetPosY;
            public float m_fTargetPosZ;
        }
        public class Response : OperationData
        {
        }
    }
}

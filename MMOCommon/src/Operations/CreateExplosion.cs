/*
 * Operation describing an explosion: the source item, the bullet item, the target item, the
 * m_weaponDbId value and the position; the response is empty.
 */
using MMO.Common.Mathv;

namespace MMO.Common.Operations
{
    public class CreateExplosion : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.CreateExplosion; }
        }
        public class Request : OperationData
        {
            public int m_itemId;
            public int m_bulletItemId;
            public int m_targetItemId;
            public int m_weaponDbId;
            public float m_fPosX;
            public float m_fPosY;
            public float m_fPosZ;
        }
        public class Response : OperationData
        {
        }
    }
}

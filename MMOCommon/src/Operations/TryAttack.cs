/*
 * Operation asking an item to attack. It sends the spawn position and direction as three floats
 * each, a 16-bit weapon id and slot id, a target item id and a chunk byte. The response reports
 * success and two bullet counts.
 */
using System;
namespace MMO.Common.Operations
{
    public class TryAttack : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.TryAttack; }
        }
        public class Request : OperationData
        {
            public int m_itemId;
            public byte m_itemType;
            public float m_fSpawnPosX;
            public float m_fSpawnPosY;
            public float m_fSpawnPosZ;
            public float m_fSpawnDirX;
            public float m_fSpawnDirY;
            public float m_fSpawnDirZ;
            public UInt16 m_iWeaponId;
            public UInt16 m_iSlotId;
            public int m_itemTargetId;
            public byte m_chunkId;
        }
        public class Response : OperationData
        {
            public bool m_bSuccess;
            public Int16 m_bulletsCount;
            public Int16 m_storateBulletsCount;
        }
    }
}

/*
 * Message data giving an item a target position and rotation as separate floats.
 */
namespace MMO.Common.NetData
{
    public class ItemTeleport : Data
    {
        public int m_itemId;
        public byte m_itemType;
        public float m_fTargetX;
        public float m_fTargetY;
        public float m_fTargetZ;
        public float m_fRotation;

        public override EDataType Type
        {
            get { return EDataType.ItemTeleport; }
        }

        /// <summary>
        /// Arguments come type first, so this default yields m_itemType 0 and m_itemId -1, with
        /// position and rotation all zero.
        /// </summary>
        public ItemTeleport()
            : this(0, -1, 0, 0, 0, 0)
        {
        }

        public ItemTeleport(byte itemType, int itemId, float x, float y, float z, float fRotate)
        {
            m_itemId = itemId;
            m_itemType = itemType;
            m_fTargetX = x;
            m_fTargetY = y;
            m_fTargetZ = z;
            m_fRotation = fRotate;
        }
    }
}

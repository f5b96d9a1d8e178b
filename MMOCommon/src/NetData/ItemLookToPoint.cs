/*
 * Message data pairing an item with a target point given as three floats.
 */
namespace MMO.Common.NetData
{
    public class ItemLookToPoint : Data
    {
        public int m_itemId;
        public byte m_itemType;
        public float m_fTargetX;    //position
        public float m_fTargetY;
        public float m_fTargetZ;

        public override EDataType Type
        {
            get { return EDataType.ItemLookToPoint; }
        }

        /// <summary>
        /// Arguments go type first, then id, so this default yields m_itemType 0 and m_itemId -1,
        /// the reverse of the field order.
        /// </summary>
        public ItemLookToPoint()
            : this(0, -1, 0, 0, 0)
        {
        }

        public ItemLookToPoint(byte itemType, int itemId, float x, float y, float z)
        {
            m_itemId = itemId;
            m_itemType = itemType;
            m_fTargetX = x;
            m_fTargetY = y;
            m_fTargetZ = z;
        }
    }
}

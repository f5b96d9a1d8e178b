/*
 * Message data with an item's position, rotation and requested velocity, the velocity compressed
 * to one signed byte.
 */
using MMO.Common.Mathv;

namespace MMO.Common.NetData
{
    public class ItemMoved : Data
    {
        public int m_itemId;
        public byte m_itemType;
        public sbyte m_requestVel;
        public float m_rotation;
        public Vec3 m_position;
    
        public override EDataType Type
        {
            get { return EDataType.ItemMoved; }
        }

        public ItemMoved()
            : this(0, -1, 0.0f, new Vec3(), 0.0f)
        {
        }

        public ItemMoved(byte itemType, int itemId, float reqVel, Vec3 pos, float rotation)
        {
            m_itemId = itemId;
            m_itemType = itemType;
            // Stored through Flt.PackSByte, so only [-1, 1] fits: 0.5 is kept as 63 and reads back
            // through UnPackSByte as about 0.496.
            m_requestVel = Flt.PackSByte(reqVel);
            m_rotation = rotation;
            m_position = pos;
        }
    }
}

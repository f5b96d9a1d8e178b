/*
 * Message data describing an item entering an interest area: its ids, type, position, rotation,
 * property revision, related avatar item and a replication snapshot.
 */
namespace MMO.Common.NetData
{
    public class ItemSubscribed : Data
    {
        public int m_interestAreaId;
        public int m_itemId;
        public byte m_itemType;
        public float m_positionX;
        public float m_positionY;
        public float m_positionZ;
        public float m_rotation;
        public int m_propertiesRevision;
        public int m_avatarsItemId; //youself avatar related to this item. For example: firing main gun. Can be 0.
        public ItemReplicationSnapshot m_replication;

        public override EDataType Type
        {
            get { return EDataType.ItemSubscribed; }
        }

        /// <summary>
        /// Leaves every field zero and m_replication null.
        /// </summary>
        public ItemSubscribed()
        {
        }

        public ItemSubscribed(int itemId, int interestAreaId, byte itemType, float[] pos, float rot, int propRev, int avatarsItemId, ItemReplicationSnapshot replication)
        {
            m_itemId = itemId;
            m_interestAreaId = interestAreaId;
            m_itemType = itemType;
            // pos must hold at least three elements, read as x, y, z; a shorter array throws
            // IndexOutOfRangeException, and extra elements are ignored.
            m_positionX = pos[0];
            m_positionY = pos[1];
            m_positionZ = pos[2];
            m_rotation = rot;
            m_propertiesRevision = propRev;
            m_avatarsItemId = avatarsItemId;
            m_replication = replication;
        }
    }
}

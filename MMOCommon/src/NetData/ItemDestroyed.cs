/*
 * Message data identifying an item by id and type byte under the ItemDestroyed tag; the default
 * instance holds id -1 and type 0.
 */
namespace MMO.Common.NetData
{
    public class ItemDestroyed : Data
    {
        public int m_itemId;
        public byte m_itemType;

        public override EDataType Type
        {
            get { return EDataType.ItemDestroyed; }
        }

        public ItemDestroyed()
            : this(-1, 0)
        {
        }

        public ItemDestroyed(int id, byte type)
        {
            m_itemId = id;
            m_itemType = type;
        }
    }
}

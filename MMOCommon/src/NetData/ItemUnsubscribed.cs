/*
 * Message data naming an interest area and an item, by id and type byte, that leaves it; the
 * default constructor leaves all three fields zero.
 */
namespace MMO.Common.NetData
{
    public class ItemUnsubscribed : Data
    {
        public int m_interestAreaId;
        public int m_itemId;
        public byte m_itemType;

        public override EDataType Type
        {
            get { return EDataType.ItemUnsubscribed; }
        }

        public ItemUnsubscribed()
        {
        }

        public ItemUnsubscribed(int interestAreaId, int itemId, byte itemType)
        {
            m_interestAreaId = interestAreaId;
            m_itemId = itemId;
            m_itemType = itemType;
        }
    }
}

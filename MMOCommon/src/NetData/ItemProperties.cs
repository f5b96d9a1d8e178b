/*
 * Message data carrying an item's full custom property set together with a revision number.
 */
namespace MMO.Common.NetData
{
    public class ItemProperties : Data
    {
        public int m_itemId;
        public byte m_itemType;
        public int m_revisionId;
        public ItemCustomProperties m_properties;

        public override EDataType Type
        {
            get { return EDataType.ItemProperties; }
        }

        /// <summary>
        /// Arguments are type then id, so the default has type 0, id -1, revision 0 and an empty,
        /// non-null property bag.
        /// </summary>
        public ItemProperties()
            : this(0, -1, 0, new ItemCustomProperties())
        {}

        public ItemProperties(byte itemType, int itemId, int iRevisionId, ItemCustomProperties prop)
        {
            m_itemId = itemId;
            m_itemType = itemType;
            m_revisionId = iRevisionId;
            m_properties = prop;
        }
    }
}

/*
 * Message data pairing an item's id and type with a revision number and a bag of new property
 * values.
 */
namespace MMO.Common.NetData
{
    public class ItemPropertiesChanged : Data
    {
        public int m_itemId;
        public byte m_itemType;
        public int m_revisionId;
        public ItemCustomProperties m_newValues;

        public override EDataType Type
        {
            get { return EDataType.ItemPropertiesChanged; }
        }

        /// <summary>
        /// The default holds type 0, id -1 (arguments come type first), revision 0 and an empty bag
        /// rather than null.
        /// </summary>
        public ItemPropertiesChanged()
            : this(0, -1, 0, new ItemCustomProperties())
        {}

        public ItemPropertiesChanged(byte itemType, int itemId, int iRevisionId, ItemCustomProperties prop)
        {
            m_itemId = itemId;
            m_itemType = itemType;
            m_revisionId = iRevisionId;
            m_newValues = prop;
        }
    }
}

/*
 * Message data for showing an emoji string on an item id; the default holds id 0 and an empty
 * string.
 */
namespace MMO.Common.NetData
{
    public class Sv2Cl_ShowEmoji : Data
    {
        public int m_itemId;
        public string m_emoji;

        public override EDataType Type
        {
            get { return EDataType.Sv2Cl_ShowEmoji; }
        }

        public Sv2Cl_ShowEmoji()
            : this(0, "") { }

        public Sv2Cl_ShowEmoji(int itemId, string emoji)
        {
            m_itemId = itemId;
            m_emoji = emoji;
        }
    }

} /* namespace MMO.Common.NetData */

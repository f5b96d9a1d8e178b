/*
 * Message data reporting that an item, identified by id and type byte, moved from an old integer
 * state to a new one.
 */
namespace MMO.Common.NetData
{
    public class ItemChangeState : Data
    {
        public int m_itemId;
        public byte m_itemType;
        public int m_iNewState;
        public int m_iOldState;

        public override EDataType Type
        {
            get { return EDataType.ItemChangeState; }
        }

        /// <summary>
        /// Leaves every field zero.
        /// </summary>
        public ItemChangeState()
        {
        }

        public ItemChangeState(int itemId, byte itemType, int iNewState, int iOldState)
        {
            m_itemId = itemId;
            m_itemType = itemType;
            m_iNewState = iNewState;
            m_iOldState = iOldState;
        }
    }
} 

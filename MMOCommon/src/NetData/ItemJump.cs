/*
 * Message naming the item that jumps, by id and type byte.
 */
using System;
namespace MMO.Common.NetData
{
    public class ItemJump : Data
    {
        public override EDataType Type { get { return EDataType.ItemJump; } }
        public int m_itemId;
        public Byte m_itemType;
        /// <summary>
        /// Arguments run type then id, so the default is type 0 and id -1.
        /// </summary>
        public ItemJump()
            :this(0, -1)
        {
            
        }
        public ItemJump(byte itemType, int itemId)
        {
            this.m_itemId = itemId;
            this.m_itemType = itemType;
        }
    }
}

/*
 * Message reporting a new state byte for one weapon slot of an item; the empty constructor leaves
 * all three fields at zero for the registry scan.
 */
using System;
using MMO.DbProxy;
namespace MMO.Common.NetData
{
    public class ItemWeaponChangeState : Data
    {
        public override EDataType Type { get { return EDataType.ItemWeaponChangeState; } }
        public int m_itemId;
        public byte m_slot;
        public byte m_state;
        public ItemWeaponChangeState()
        {
        }

        public ItemWeaponChangeState(int itemId, byte slot, byte state)
        {
            m_itemId = itemId;
            m_slot = slot;
            m_state = state;
        }        
    }
}

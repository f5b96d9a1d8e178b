/*
 * Message describing the weapon in one slot of an item, with armed and stored bullet counts kept
 * as 16-bit values.
 */
using System;

namespace MMO.Common.NetData
{
    public class ItemChangeWeaponInSlot : Data
    {
        public override EDataType Type { get { return EDataType.ItemChangeWeaponInSlot; } }

        public int m_itemId;
        public byte m_slot;
        public int m_weaponId;
        public Int16 m_bulletsArmed;
        public Int16 m_bulletsStorage;

        /// <summary>
        /// Left empty so the registry scan can construct it; all fields stay at zero.
        /// </summary>
        public ItemChangeWeaponInSlot()
        {
        }

        public ItemChangeWeaponInSlot(int itemId, byte itemType, byte slot, int weapon, Int16 armed, Int16 storage)
        {
            this.m_itemId = itemId;
            this.m_slot = slot;
            this.m_weaponId = weapon;
            this.m_bulletsArmed = armed;
            this.m_bulletsStorage = storage;
        }
    }
}

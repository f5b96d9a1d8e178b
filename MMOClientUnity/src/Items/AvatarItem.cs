/*
 * Keeps an avatar's weapon slots and active weapon id in step with the item's property bag and
 * with direct slot messages. The constructor subscribes one handler to single property changes; a
 * bulk property set replays every stored property through that same handler. Any slot change
 * raises onChangeWeapon, and a new active weapon id raises onChangeActiveWeapon. Kill and death
 * counts are read straight from properties. This type's IsMine is false, and subclasses override
 * it.
 */
using System;
using ExitGames.Client.Photon;
using MMO.Client.Unity.Weapon;
using MMO.Common;
using MMO.Common.NetData;
using MMO.Common.Operations;
using MMO.Common.World.Rules;
using MMO.DbProxy;
using UnityEngine;

namespace MMO.Client.Unity.Items
{
    public class AvatarItem : Item
    {
        #region properties

        public BaseWeapon[] Weapons
        {
            get { return m_currWeapons; }
        }

        public override bool IsMine
        {
            get { return false; }
        }

        public int KillsStats
        {
            get
            {
                // Returns 0 when the stored value is not a boxed int, including when it is null.
                int? nKills = Property[CTF.Property_ItemKills] as int?;

                if (nKills.HasValue)
                    return nKills.Value;

                return 0;
            }
        }

        public int DeathStats
        {
            get
            {
                // Falls back to 0 the same way as KillsStats.
                int? nDeaths = Property[CTF.Property_ItemDeads] as int?;

                if (nDeaths.HasValue)
                    return nDeaths.Value;

                return 0;
            }
        }

        #endregion

        #region fields

        /// <summary>
        /// Weapons items.
        /// </summary>
        protected BaseWeapon[] m_currWeapons = new BaseWeapon[Constants.MAX_WEAPONS_COUNT];

        #endregion

        #region Actions

        public Action onChangeWeapon;

        public Action<int> onChangeActiveWeapon;

        #endregion

        #region constructors

        public AvatarItem(int id, EItemType type, NetGame game)
            : base(id, type, game)
        {
            // Both subscriptions route into OnPropChanged, so weapon state follows the properties
            // whether they change one at a time or all at once.
            PropertyChanged += OnPropChanged;
            SetProperty += OnSetProperty;
        }

        private void OnSetProperty(Item item)
        {
            // Each key is passed as a string name, so weapon and active-weapon entries in a full
            // property set rebuild the slots and active id.
            foreach (object key in Property.Keys)
            {
                OnPropChanged(item, key as string, Property[key]);
            }
        }

        public override void ChangeWeaponInSlot(ItemChangeWeaponInSlot data)
        {
            // A negative weapon id clears the slot; otherwise a new weapon always replaces the old
            // one, taking its bullet counts from the message.
            if (data.m_weaponId < 0)
            {
                m_currWeapons[data.m_slot] = null;
            }
            else
            {
                m_currWeapons[data.m_slot] = new BaseWeapon(data.m_weaponId, this, data.m_bulletsArmed, data.m_bulletsStorage);
            }

            if (onChangeWeapon != null)
            {
                onChangeWeapon();
            }
        }

        public override void ChangeWeaponState(ItemWeaponChangeState data)
        {
            BaseWeapon pWeapon = m_currWeapons[data.m_slot];

            // State changes for an empty slot are silently ignored.
            if (pWeapon != null)
                pWeapon.ChangeState((EWeaponState)data.m_state);
        }

        /// <summary>
        /// If written value is one, who is represent weapon.
        /// </summary>
        /// <param name="val"></param>
        /// <param name="item"></param>
        /// <param name="name"></param>
        private void OnPropChanged(Item item, string name, object val)
        {
            if (name.Contains("$weapon")) // ony weapon change
            {
                // Everything after the first eight characters is parsed as the slot index, so a
                // name such as "$weapon_2" gives slot 2; text that is not a number makes int.Parse
                // throw.
                var sSlotId = name.Substring(8);
                int iSlot = int.Parse(sSlotId);

                int? iWeaponId = val as int?;
                if (iWeaponId.Value < 0)
                {
                    m_currWeapons[iSlot] = null;
                }
                else if (m_currWeapons[iSlot] == null) // fresh weapon in this slot
                {
                    // Weapons built from properties get -1 for both bullet counts, since the
                    // property carries only the weapon id.
                    m_currWeapons[iSlot] = new BaseWeapon(iWeaponId.Value, this, -1, -1);
                }
                else if (m_currWeapons[iSlot].Id != iWeaponId.Value) // change weapon
                {
                    // If the slot already holds the same weapon id, the existing object and its
                    // state are kept, but onChangeWeapon is still raised below.
                    m_currWeapons[iSlot] = new BaseWeapon(iWeaponId.Value, this, -1, -1);
                }

                if (onChangeWeapon != null)
                {
                    onChangeWeapon();
                }
            }
            else if (name.Contains("$wpn_atv"))
            {
                int? iWeaponId = val as int?;

                // Values that are not ints leave ActiveWeaponId unchanged and raise no callback.
                if (iWeaponId.HasValue)
                {
                    ActiveWeaponId = iWeaponId.Value;


                    if (onChangeActiveWeapon != null)
                    {
                        onChangeActiveWeapon(ActiveWeaponId);
                    }
                }
            }
        }

        public int ActiveWeaponId { get; private set; }

        #endregion
    }
}

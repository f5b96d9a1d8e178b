/*
 * Client view of a bullet, built from a replication snapshot: its static record, caster, weapon,
 * slot and optional target avatar. The caster and team are looked up in the game each time they
 * are read. The target is resolved only once, during construction.
 */
using MMO.Common;
using MMO.Common.NetData;
using MMO.DbProxy;

namespace MMO.Client.Unity.Items
{
    public class Bullet : ForeignItem
    {
        #region properties

        private StaticData.bullet m_record;

        private int m_casterId;

        /// <summary>
        /// Reads the caster's current team on each call, or -1 when the caster avatar is not found
        /// in the game.
        /// </summary>
        public override int Team
        {
            get
            {
                Item pItem;
                if (Game.TryGetItem(EItemType.Avatar, m_casterId, out pItem))
                    return pItem.Team;
                return -1;
            }
        }

        public Item Caster
        {
            get
            {
                Item pItem;
                if (Game.TryGetItem(EItemType.Avatar, m_casterId, out pItem))
                    return pItem;
                else
                    return null;
            }
        }

        public StaticData.bullet DbRecord
        {
            get { return m_record; }
        }

        public int WeaponDbId { get; private set; }

        public int SlotId { get; private set; }

        public int TargetItemId { get; private set; }

        public Item Target { get; private set; }

        #endregion

        #region constructors

        /// <param name="id">Item id.</param>
        public Bullet(int id, EItemType type, NetGame game, int avatarItemId, ItemReplicationSnapshot replication)
            : base(id, EItemType.Bullet, game, avatarItemId, replication)
        {
            // -1 means no target; it stays so when the snapshot's target id is negative.
            TargetItemId = -1;

            m_record = StaticDb.Instance.bullet[replication.m_id];
            m_casterId = replication.m_casterId;
            WeaponDbId = replication.m_weaponId;
            SlotId = replication.m_slotId;

            if (replication.m_targetId >= 0)
            {
                TargetItemId = replication.m_targetId;

                Item item;
                // If the target avatar is not known yet, Target stays null while TargetItemId
                // still holds the id, and it is not looked up again later.
                if (Game.TryGetItem(EItemType.Avatar, TargetItemId, out item))
                {
                    Target = item;
                }
            }
        }

        #endregion
    }
}

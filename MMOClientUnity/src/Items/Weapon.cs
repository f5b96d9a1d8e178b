/*
 * Weapon item created from a replication snapshot. Its static record is looked up by the
 * snapshot's weapon id, and it never belongs to any team.
 */
using MMO.Common;
using MMO.Common.NetData;
using MMO.DbProxy;

namespace MMO.Client.Unity.Items
{
    public class Weapon : ForeignItem
    {
        #region properties

        private StaticData.weapon m_record;

        public override int Team
        {
            // Always -1, unlike avatars and bullets, which take a team from an owner.
            get { return -1; }
        }

        public StaticData.weapon DbRecord
        {
            get { return m_record; }
        }

        #endregion

        #region constructors

        /// <param name="id">Item id.</param>
        public Weapon(int id, EItemType type, NetGame game, int avatarItemId, ItemReplicationSnapshot replication)
            : base(id, type, game, avatarItemId, replication)
        {
            m_record = StaticDb.Instance.weapon[replication.m_weaponId];
        }

        #endregion
    }
}

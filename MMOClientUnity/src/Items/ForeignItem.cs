/*
 * Avatar item created from a replication snapshot, which it keeps. It is owned by the local player
 * only when the game's current avatar id matches the owner id given.
 */
using MMO.Common;
using MMO.Common.NetData;

namespace MMO.Client.Unity.Items
{
    public class ForeignItem : AvatarItem
    {
        #region properties

        public ItemReplicationSnapshot Replication { get; private set; }

        #endregion

        #region fields

        private bool m_bIsMine;

        #endregion

        #region constructors

        public ForeignItem(int id, EItemType type, NetGame game, int avatarItemId, ItemReplicationSnapshot replication)
            : base(id, type, game)
        {
            Replication = replication;

            // When the game has no avatar at construction, ownership stays false and is never
            // rechecked.
            if (game.Avatar != null)
                m_bIsMine = game.Avatar.Id == avatarItemId;
        }

        #endregion

        public override bool IsMine
        {
            get { return m_bIsMine; }
        }
    }
}

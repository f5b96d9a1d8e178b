/*
 * Holds the mode's spawn delay, two team scores and a maximum score as SynchProperty fields,
 * passes server events on to NetGame's GameListener, and builds the per-player result list when
 * the game ends. GetSpawnDelay only reports the synchronized delay. HandleEvent uses the common
 * Domination.EEvents ids, and OnGameEnd reads the GameEnd tables keyed by avatar item id.
 */
using MMO.Client.Unity.World.Objects;
using MMO.Common.World.SceneObjectTypes;
using MMO.Common;
using System.Collections;
using System.Collections.Generic;

namespace MMO.Client.Unity.World.Rules
{
    public class Domination : SceneRules
    {
        [SynchProperty]
        public float spawnDelay;
        public override float GetSpawnDelay()
        {
            return spawnDelay;
        }

        [SynchProperty]
        public int scoreTeam1;
        [SynchProperty]
        public int scoreTeam2;
        [SynchProperty]
        public int maxScore;


        /// <summary>
        /// The id is compared with the common EEvents values cast to int, and any other id is
        /// ignored. ON_SWITCH_POINT passes the id and the table on unchanged.
        /// </summary>
        public override void HandleEvent(int iEventId, Hashtable param)
        {
            switch (iEventId)
            {
                case (int)MMO.Common.World.Rules.Domination.EEvents.ON_KILL:
                    // Hashtable gives null for a missing key, and as string gives null for a value
                    // that is not a string, so either name can reach ShowKillInfo as null.
                    NetGame.Instance.GameListener.ShowKillInfo(
                        NetGame.Instance,
                        param["killer"] as string,
                        param["target"] as string);

                    break;
                case (int)MMO.Common.World.Rules.Domination.EEvents.ON_SWITCH_POINT:
                    NetGame.Instance.GameListener.OnGameRulerEvent(NetGame.Instance, iEventId, param);
                    break;
            }
        }

        public override void OnGameEnd(MMO.Common.NetData.GameEnd data)
        {
            List<PlayerInfo> infos = new List<PlayerInfo>();
            // The keys of m_arAddGolds decide which avatars are listed. An id for which NetGame
            // finds no Avatar item is left out, and the same id then indexes the kills, deaths and
            // xp tables.
            foreach (int avatarItemId in data.m_arAddGolds.Keys)
            {
                Item avatarItem;
                if (NetGame.Instance.TryGetItem(EItemType.Avatar, avatarItemId, out avatarItem))
                {
                    PlayerInfo info = new PlayerInfo();
                    info.AvatarId = avatarItem.Id;
                    info.Kills = data.m_arKills[avatarItemId];
                    info.Deads = data.m_arDeath[avatarItemId];
                    info.Golds = data.m_arAddGolds[avatarItemId];
                    info.Xp = data.m_arXp[avatarItemId];
                    info.Name = avatarItem.Property[ItemPropertiesName.Name] as string;
                    info.Team = avatarItem.Team;
                    infos.Add(info);
                }
            }

            NetGame.Instance.GameListener.OnGameEnd(data.m_iWinnerTeamId, infos);

        }

    }
}

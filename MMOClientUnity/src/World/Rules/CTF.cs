/*
 * CTF rules on the client: exposes a server-synchronized spawn delay, relays rule events to the
 * game listener and, at game end, turns the server's per-avatar tallies into PlayerInfo rows for
 * the listener.
 */
using MMO.Client.Unity.World.Objects;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

using MMO.Common.World.SceneObjectTypes;
using MMO.Common;
using System.Collections;
using System.Collections.Generic;

namespace MMO.Client.Unity.World.Rules
{
    public class CTF : SceneRules
    {
        [SynchProperty]
        public float spawnDelay;

        public override float GetSpawnDelay()
        {
            return spawnDelay;
        }

        /// <summary>
        /// A kill event first shows the killer and target names, which become null if missing or
        /// not strings; every event, kill included, is then forwarded to OnGameRulerEvent.
        /// </summary>
        public override void HandleEvent(int iEventId, Hashtable param)
        {
            if (iEventId == (int)MMO.Common.World.Rules.CTF.EEvents.ON_KILL)
            {
                NetGame.Instance.GameListener.ShowKillInfo(
                    NetGame.Instance,
                    param["killer"] as string,
                    param["target"] as string);

            }
            NetGame.Instance.GameListener.OnGameRulerEvent(NetGame.Instance, iEventId, param);
        }

        /// <summary>
        /// Rows are built only for avatar ids keyed in m_arAddGolds that are still cached; the
        /// kill, death and XP dictionaries must hold the same ids or indexing throws.
        /// </summary>
        public override void OnGameEnd(MMO.Common.NetData.GameEnd data)
        {
            List<PlayerInfo> infos = new List<PlayerInfo>();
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

/*
 * Callback contract through which NetGame reports connection changes, world entry, items and scene
 * objects, kills, game-rule events and results, and routes its own log lines. ClientStart
 * implements it by logging each event. IsDebugLogEnabled lets the implementer say whether debug
 * messages are wanted.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using MMO.Client.Unity.World.Objects;
using MMO.Client.Unity.World.Rules;
using MMO.Common.NetData;
using MMO.DbProxy;
using UnityEngine;

namespace MMO.Client.Unity
{
    public interface IGameListener
    {
        bool IsDebugLogEnabled { get; }

        void LogDebug(NetGame game, string message);
        void LogError(NetGame game, string message);
        void OnConnect(NetGame game);
        void OnSpawnLocalPlayer(NetGame game, Item item, string strPrefabName, Vector3 pos);
        void OnDisconnect(NetGame game, StatusCode returnCode);
        void OnItemAdded(NetGame game, Item item);
        void OnItemRemoved(NetGame game, Item item);
        void OnSceneObjectAdded(SceneObjectWrapper so);
        void ShowKillInfo(NetGame game, string killer, string target);
        void OnGameEnd(int iWinnerTeam, List<PlayerInfo> arPlayersInfo);
        void OnGameRulerEvent(NetGame game, int iEvent, System.Collections.Hashtable param);
        void OnGameRulesPropertyChanged(NetGame game, string name, object value);
        
        void OnPlaterGameResult(NetGame game, PlayerGameResult data);
        /// <summary>
        /// ClientStart's implementation treats caster as possibly null before reading its id.
        /// </summary>
        void OnPlayerDamageInfo(Item caster, StaticData.EChunks chunk);
    }
}

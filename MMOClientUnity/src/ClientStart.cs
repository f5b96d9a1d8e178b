/*
 * Runs a login-then-enter flow against two local peers. Start builds Rc and NetGame from one
 * shared NetSettings, but only Rc gets a peer straight away; the game peer is kept back until
 * login succeeds. Rc's OnConnect sends Login. OnLogining hands m_gamePeer to m_game.Init. The
 * game's OnConnect then calls EnterToWorld. After that, the spawn, item, rules and result
 * callbacks only write to the Unity log. Both objects exist before the first Update because Unity
 * calls Start before any Update.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using MMO.Client.Unity.LocalGame;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.Utils;
using MMO.Client.Unity.World.Objects;
using MMO.Client.Unity.World.Rules;
using MMO.Common.NetData;
using UnityEngine;

namespace MMO.Client.Unity
{
    /// <summary>
    /// Starts the client on the local game server: the reception server (Rc) and the game server
    /// (NetGame), each on its own PeerLocalServer. It logs in, enters the world and pumps both
    /// every frame, and hears both as their listener.
    /// </summary>
    public class ClientStart : MonoBehaviour, IRcListener, IGameListener
    {
        private Rc m_rc;
        private NetGame m_game;
        /// <summary>
        /// Built in Start but given to m_game.Init only after the login reply, so the game side is
        /// not initialised before login.
        /// </summary>
        private PeerLocalServer m_gamePeer;

        public Rc Rc { get { return m_rc; } }
        public NetGame Game { get { return m_game; } }

        public void Start()
        {
            NetSettings settings = new NetSettings { ServerAddress = "localhost" };

            m_rc = new Rc(this, settings);
            m_rc.Init(new PeerLocalServer(m_rc, ConnectionProtocol.Udp, true));

            m_game = new NetGame(this, settings);
            m_game.PoolObjectsFactory = new ObjectsPool(transform);
            m_gamePeer = new PeerLocalServer(m_game, ConnectionProtocol.Udp, false);
        }

        public void Update()
        {
            m_rc.Update();
            m_game.OnUpdate();
        }

        #region IRcListener
        public void OnConnect()
        {
            Debug.Log("Reception connected, logging in");
            // An empty access GUID is sent; the local RC.Login handler never reads the request
            // fields and answers with a fixed account.
            Operations.Login.SendRequest(m_rc, "");
        }

        public void OnLogining(int iAccountId, string strToken)
        {
            Debug.Log("Logged in: account " + iAccountId + ", token " + strToken + ", name " + m_rc.UserName);
            // Deferred to here because the client Login handler fills Rc's token, account and
            // balances before it calls OnLogining.
            m_game.Init(m_gamePeer);
        }

        public void OnDisconnect(StatusCode returnCode)
        {
            Debug.Log("Reception disconnected: " + returnCode);
        }
        #endregion

        #region IGameListener
        public bool IsDebugLogEnabled { get { return true; } }

        public void LogDebug(NetGame game, string message)
        {
            Debug.Log(message);
        }

        public void LogError(NetGame game, string message)
        {
            Debug.LogError(message);
        }

        public void OnConnect(NetGame game)
        {
            Debug.Log("Game server connected, entering the world");
            game.EnterToWorld(-1, -1);
        }

        public void OnSpawnLocalPlayer(NetGame game, Item item, string strPrefabName, Vector3 pos)
        {
            Debug.Log("Entered world '" + game.WorldData.Name + "': spawned local player " + item.Id + " at " + pos + ", hp " + item.Property["hp"]);
        }

        public void OnDisconnect(NetGame game, StatusCode returnCode)
        {
            Debug.Log("Game server disconnected: " + returnCode);
        }

        public void OnItemAdded(NetGame game, Item item)
        {
            Debug.Log("Item added: " + item.Type + " " + item.Id);
        }

        public void OnItemRemoved(NetGame game, Item item)
        {
            Debug.Log("Item removed: " + item.Type + " " + item.Id);
        }

        public void OnSceneObjectAdded(SceneObjectWrapper so)
        {
            Debug.Log("Scene object added: " + so.Type + " " + so.Id);
        }

        public void ShowKillInfo(NetGame game, string killer, string target)
        {
            Debug.Log(killer + " killed " + target);
        }

        public void OnGameEnd(int iWinnerTeam, List<PlayerInfo> arPlayersInfo)
        {
            Debug.Log("Game end: team " + iWinnerTeam + " won, " + arPlayersInfo.Count + " players");
        }

        public void OnGameRulerEvent(NetGame game, int iEvent, System.Collections.Hashtable param)
        {
            Debug.Log("Game rules event " + iEvent);
        }

        public void OnGameRulesPropertyChanged(NetGame game, string name, object value)
        {
            Debug.Log("Game rules property " + name + " = " + value);
        }

        public void OnPlaterGameResult(NetGame game, PlayerGameResult data)
        {
            Debug.Log("Player game result: money " + data.m_addMoney + ", golds " + data.m_addGolds + ", xp " + data.m_addXp);
        }

        public void OnPlayerDamageInfo(Item caster, StaticData.EChunks chunk)
        {
            // caster may be null, so its id is read only when one is given.
            Debug.Log("Damage from " + (caster != null ? caster.Id.ToString() : "nobody") + ", chunk " + chunk);
        }
        #endregion
    }
}

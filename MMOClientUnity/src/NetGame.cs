/*
 * Runs the client's network session. It owns the Photon peer and a swappable game-state object
 * that receives every peer callback. It also keeps a cache of world items keyed by type and id.
 * The owner constructs it, calls Init with a peer to start connecting, then calls OnUpdate each
 * frame to pump the peer and update the current state. SetConnected and SetDisconnected swap the
 * state as the connection changes, and world entry builds the local avatar, which is reported to
 * the listener and the active Scene once its properties arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using MMO.Client.Unity.World;
using StaticData;

using ExitGames.Client.Photon;

using MMO.Common;
using MMO.Client.Unity.Reseption;
using MMO.Client.Unity.GameStates;


using MMO.Client.Unity.Items;

namespace MMO.Client.Unity
{
    public class NetGame : IPhotonPeerListener
    {
        /// <summary>
        /// Set at the end of the constructor, so it points at the most recently constructed
        /// NetGame; scene and rules code reach the session only through it.
        /// </summary>
        public static NetGame Instance { get; set; }

        public string LastServer { get { return m_settings.ServerAddress; } }

        public StaticData.Data Db { get { return MMO.DbProxy.StaticDb.Instance; } }

        /// <summary>
        /// Local player avatar
        /// </summary>
        public MyItem Avatar { get { return m_avatar; } }

        public WorldData WorldData { get; private set; }

        /// <summary>
        /// Game items cache
        /// </summary>
        public Dictionary<EItemType, Dictionary<int, Item>> Items { get { return m_itemCache; } }

        /// <summary>
        /// Current game state
        /// </summary>
        public GameState State { get { return m_state.State; } }

        /// <summary>
        /// Game interface
        /// </summary>
        public IGameListener GameListener { get { return m_listener; } }

        /// <summary>
        /// Access to operations manager
        /// </summary>
        public OperationsManager OpManager { get { return m_peer.OpManager; } }

        /// <summary>
        /// Actual game info
        /// </summary>
        public int ServerTime { get { return m_peer.ServerTimeInMilliSeconds; } }

        private IGameListener m_listener;
        private NetSettings m_settings;

        /// <summary>
        /// Assigning a state deactivates the previous one before activating the new one; the null
        /// check covers the first assignment in the constructor, and assigning null throws because
        /// OnActivate is called on the new value.
        /// </summary>
        private GameStates.IGameState CurrState {
            get { return m_state; }
            set
            {
                if (m_state != null)
                    m_state.OnDeactivate();

                m_state = value;
                m_state.OnActivate();
            }
        }

        private GameStates.IGameState m_state;
        private Peer m_peer;


        public World.Scene Scene { get; private set; }
        public World.IPoolObjectsFactory PoolObjectsFactory { get; set; }

        /// <summary>
        /// Two-level cache of item type, then item id; RemoveItem drops a type's inner dictionary
        /// once it empties and AddItem recreates it on demand.
        /// </summary>
        private readonly Dictionary<EItemType, Dictionary<int, Item>> m_itemCache
            = new Dictionary<EItemType, Dictionary<int, Item>>();
        /// <summary>
        /// Like ServerTime and OpManager, this reads through m_peer, so it throws until Init has
        /// supplied a peer.
        /// </summary>
        public int PingTime { get { return m_peer.RoundTripTime; } }
        public NetGame(IGameListener listener, NetSettings settings)
        {
            //params
            m_listener = listener;
            m_settings = settings;

            // Starts Disconnected, so OnUpdate does nothing until Init switches to
            // WaitingForConnect.
            CurrState = GameStates.Disconnected.Create(this);

            WorldData = new WorldData();
            Instance = this;
        }

        public bool Init(Peer photonPeer)
        {
            m_peer = photonPeer;
            CurrState = GameStates.WaitingForConnect.Create(this);

            string determinatedServerAddress = m_settings.DeterminatedServerAddress;
            Debug.Log("Connect to game server: " + determinatedServerAddress);

            // False means the peer could not start connecting; the state stays WaitingForConnect,
            // and a started attempt reports its outcome later through OnStatusChanged to the
            // current state.
            if (!photonPeer.Connect(determinatedServerAddress, "Robots.Sv"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Needs both the local avatar and the active scene; with either unset the call throws.
        /// </summary>
        public void OnGameEnd(MMO.Common.NetData.GameEnd data)
        {
            Rc.Instance.OnGameEnd(data, Avatar.Id);
            Scene.RulesImpl.OnGameEnd(data);
        }

        /// <summary>
        /// Returns false with item null when the type has no entries or the id is not cached under
        /// it.
        /// </summary>
        public bool TryGetItem(EItemType itemType, int itemid, out Item item)
        {
            Dictionary<int, Item> col;
            if (m_itemCache.TryGetValue(itemType, out col))
                return col.TryGetValue(itemid, out item);
            item = null;
            return false;
        }

        MyItem m_avatar;
        public void OnEnterToWorld(int itemId, Vector3 vPos)
        {
            m_avatar = new MyItem(itemId, EItemType.Avatar, this);

            m_avatar.AddVisibleInterestArea(0);

            
            m_avatar.Teleport(vPos, 0.0f);
            m_avatar.GetInitialProperties();
            // The handler unsubscribes itself on the first SetProperty call, so the spawn is
            // reported once per avatar.
            m_avatar.SetProperty += OnLocalPlayerLoadedProperties;
            AddItem(m_avatar);
        }

        void OnLocalPlayerLoadedProperties(Item obj)
        {
            m_avatar.SetProperty -= OnLocalPlayerLoadedProperties;
            // Scene must already be set through SetActiveScene, since it forwards the spawn to
            // every registered scene object.
            GameListener.OnSpawnLocalPlayer(this, m_avatar, "", m_avatar.Position);
            Scene.OnSpawnLocalPlayer(m_avatar);
        }

        /// <summary>
        /// Dictionary.Add throws on an id already cached under the same type, so each type/id pair
        /// can be added once until removed; the listener hears of the item only after the insert
        /// succeeds.
        /// </summary>
        public void AddItem(Item item)
        {
            Dictionary<int, Item> col;
            if (!Items.TryGetValue(item.Type, out col))
            {
                col = new Dictionary<int, Item>();
                Items.Add(item.Type, col);
            }
            col.Add(item.Id, item);

            m_listener.OnItemAdded(this, item);
        }

        /// <summary>
        /// Returns false, without destroying or notifying, when the item is not cached; on success
        /// the item is destroyed before the listener is told.
        /// </summary>
        public bool RemoveItem(Item item)
        {
            Dictionary<int, Item> col;
            if (m_itemCache.TryGetValue(item.Type, out col))
                if (col.Remove(item.Id))
                {
                    if (col.Count == 0)
                        m_itemCache.Remove(item.Type);
                    item.Destroy();
                    m_listener.OnItemRemoved(this, item);
                    return true;
                }
            return false;
        }

        public void SetActiveScene(World.Scene scene)
        {
            Scene = scene;
        }

        /// <summary>
        /// Returns false without sending when no peer is set yet; a refused request is logged and
        /// its false result passed back.
        /// </summary>
        public bool RequestOperation(MMO.Common.Operations.EType eType,
                                        IOperationHandler handler,
                                        Action<IOperationHandler, EOpRet> finishCallback,
                                        bool bReliable = false)
        {
            if (m_peer == null)
                return false;
            bool bRet = m_peer.OpManager.RequestOperation(eType, handler, finishCallback, bReliable);
            if (!bRet)
            {
                // failed to send request let listener handle error
                m_listener.LogDebug(this, "Invalid operation request! " + eType.ToString());

            }

            return bRet;
        }

        public void EnterToWorld(int parachuteId, int hatId)
        {
            Operations.EnterToWorld.SendRequest(this, Rc.Instance.AccountId, Rc.Instance.Token, parachuteId, hatId);
        }


        //----------------
        public void OnUpdate()
        {
            // Nothing is pumped while Disconnected, which is why SetDisconnected services the peer
            // once itself.
            if (State != GameStates.GameState.Disconnected)
            {
                m_peer.Service();
                
                // When either queue holds more than five commands, the peer is serviced once more
                // per command of the larger queue: 8 incoming and 3 outgoing give 8 extra calls, 9
                // in this frame.
                if (m_peer.QueuedIncomingCommands > 5 || m_peer.QueuedOutgoingCommands > 5)
                {
                    int iQueuedCommands = System.Math.Max(m_peer.QueuedIncomingCommands, m_peer.QueuedOutgoingCommands);
                    for (int i = 0; i < iQueuedCommands; ++i)
                        m_peer.Service();
                }
                
                CurrState.OnUpdate();
            }
        }

        /// <summary>
        /// The state switches before the listener is told, so listener code already sees State as
        /// Connected.
        /// </summary>
        public void SetConnected()
        {
            CurrState = GameStates.Connected.Create(this);
            m_listener.OnConnect(this);
            GameListener.LogDebug(this, "Logining...");
        }

        /// <summary>
        /// Order matters: the peer is told to disconnect, the state becomes Disconnected so
        /// OnUpdate stops pumping, the listener is told, and a final Service call lets the peer
        /// send the disconnect and dispatch what is pending.
        /// </summary>
        public void SetDisconnected(StatusCode statusCode)
        {
            GameListener.LogDebug(this, "Disconnected");
            m_peer.Disconnect();
            CurrState = GameStates.Disconnected.Create(this);
            m_listener.OnDisconnect(this, statusCode);
            m_peer.Service();
        }

        //===================

        #region IPhotonPeerListener

        public void DebugReturn(DebugLevel level, string message)
        {
            if (m_listener.IsDebugLogEnabled)
                m_listener.LogDebug(this, message);
        }

        
        public void OnPlaterGameResult(MMO.Common.NetData.PlayerGameResult data)
        {
            // Forwards the result to the listener, then passes the money, gold and XP gains to
            // Rc.Instance.OnGameEnd.
            m_listener.OnPlaterGameResult(this, data);
            Rc.Instance.OnGameEnd(data.m_addMoney, data.m_addGolds, data.m_addXp);
        }
        

        /// <summary>
        /// Each peer callback goes to the current state; a false return means the state did not
        /// handle it and is logged as an error naming the state.
        /// </summary>
        public void OnEvent(EventData eventData)
        {
            if (!CurrState.OnEventReceive(eventData))
                m_listener.LogError(this, "Unexpected event! State:" + CurrState.State + " EVENT:" + eventData);
        }

        public void OnOperationResponse(OperationResponse operationResponse)
        {
            if (!CurrState.OnOperationResponse(operationResponse))
                m_listener.LogError(this, "Unexpected OperationResponse! State:" + CurrState.State + " OP:" + operationResponse);
        }

        public void OnStatusChanged(StatusCode statusCode)
        {
            if (!CurrState.OnStatusChanged(statusCode))
                m_listener.LogError(this, "Unexpected StatusChanged! State:" + CurrState.State + " STATUS:" + statusCode);
        }

        #endregion

        #region InGame
        
        public void OnPlayerDamageInfo(MMO.Common.NetData.Sv2Cl_DamageInfo data)
        {
            Item caster = null;
            // A negative caster id means no caster; an id not cached as an avatar also leaves
            // caster null.
            if(data.casterItemId >= 0)
                TryGetItem(EItemType.Avatar, data.casterItemId, out caster);

            m_listener.OnPlayerDamageInfo(caster, (EChunks)data.chunkId);
        }
        #endregion
    }
}

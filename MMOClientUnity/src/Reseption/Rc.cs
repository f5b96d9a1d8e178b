/*
 * Keeps the client's connection to the reception server over a Photon peer, together with the
 * account state the server pushes: currency, XP, friends, items, group, clan, rewards, chat and
 * sales. After construction, Init connects and registers the operation types, and Update must then
 * be called regularly to service the peer. Incoming events go through OnEvent to EventDataReader,
 * which asks IEventDataDb.Instance for a typed handler bound to one of the private OnEvent_
 * methods. Those methods update the state and then raise the matching public callback. Operation
 * responses go to the peer's operation manager, and status changes drive ConnectState and the
 * listener.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using MMO.Common;
using MMO.Common.NetData;
using MMO.DbProxy;
using UnityEngine;

namespace MMO.Client.Unity.Reseption
{
	public class Rc :
        IPhotonPeerListener,
		IEventDataDb
	{
		IRcListener m_listener;
		NetSettings m_settings;
        Peer m_peer;
 
        public int ChatBannedMinutesTime { get; set; }


        /// <summary>
        /// Set to null on every disconnect; apart from that, only group-state events change it.
        /// </summary>
        public Group Group { get; private set; }
        /// <summary>
        /// Cleared whenever a clan-info update event arrives. IsClanLeader and IsVip treat null as
        /// having no clan data.
        /// </summary>
        public MMO.Common.Operations.Cl2Rc_GetClanInfo.Response ClanInfo { get; set; }
        public List<Operations.Cl2Rc_GetTopClans.CashItem> TopClans { get; set; }

        /// <summary>
        /// The public callbacks are plain delegate fields, and each is invoked only when non-null.
        /// Assigning one with = replaces any earlier subscriber.
        /// </summary>
        public System.Action<string, string> OnRequestJoinGame;

        /// <summary>
        /// Change callbacks receive the old value first, then the new value.
        /// </summary>
        public System.Action<int, int> OnGoldChanges;
        public System.Action<string, int> OnStartSales;

        public System.Action<int, int> OnXpChanges;
        public System.Action<int, int> OnMoneyChanges;
            
        public System.Action<SChatMessage> OnChatMessageResponce;
        public System.Action<Rc2Cl_AddFriendRequest> OnAddFriendRequest;
        public System.Action<Rc2Cl_ChangeFriendState> OnChangeFriendState;

        public System.Action<Rc2Cl_ChangeGroupState> OnChangeGroupState;
        public System.Action<Rc2Cl_GroupRequest> OnGroupRequest;
        public System.Action<Rc2Cl_ChangeItemUpgrade> OnChangeItemUpgrade;

        public System.Action<Rc2Cl_HaveReward> OnHaveReward;

        public System.Action<Dictionary<string, string>> OnReciveOtherAcc;

        public System.Action<Common.NetData.Rc2Cl_QuestionTask> OnServerQuestionTask;
        /// <summary>
        /// Created lazily by the first question-task event and only ever appended to, so it stays
        /// null until that event arrives.
        /// </summary>
        public List<Rc2Cl_QuestionTask> Tasks { get; private set; }

        /// <summary>
        /// Overwritten by every constructor call, so it refers to the most recently created Rc.
        /// </summary>
        public static Rc Instance { get; set; }

        public List<GameServerInfo> GameServers
        {
            get
            {
                return m_gameServers;
            }
        }

        public TopPlayers Top5Info
        {
            get
            {
                return m_topPlayers;
            }
        }

        public SalesInfo SalesInfo { get; set; }

        /// <summary>
        /// Holds only private messages, keyed by channel id and kept in arrival order.
        /// </summary>
        private Dictionary<int, List<SChatMessage>> m_arChatMessages = new Dictionary<int,List<SChatMessage>>();
        /// <summary>
        /// Channel ids that have received a private message. Entries are added by this class but
        /// never removed by it.
        /// </summary>
        private HashSet<int> m_arNewMessagesInChannels = new HashSet<int>();
        public HashSet<int> NotReadedMessages
        {
            get { return m_arNewMessagesInChannels; }
        }

        public List<StaticData.item> Items { get; set; }
        public List<FriendInfo> Friends { get; set; }

        private int m_iGoldsCount = 0;
        /// <summary>
        /// The setter raises OnGoldChanges before storing the new value, so inside the callback
        /// Golds still reads the old one. For example, going from 100 to 150 calls it with (100,
        /// 150). Setting an equal value raises nothing.
        /// </summary>
        public int Golds
        {
            get { return m_iGoldsCount; }

            set
            {
                if (m_iGoldsCount != value && OnGoldChanges != null)
                    OnGoldChanges(m_iGoldsCount, value);
                m_iGoldsCount = value;
            }
        }

        public int SelectedVechicleId { get; set; }

        private int m_iMoneyCount = 0;
        /// <summary>
        /// Same pattern as Golds: OnMoneyChanges gets (old, new) before the value is stored, and
        /// only when the value actually changes.
        /// </summary>
        public int Money
        {
            get { return m_iMoneyCount; }

            set
            {
                if (m_iMoneyCount != value && OnMoneyChanges != null)
                    OnMoneyChanges(m_iMoneyCount, value);
                m_iMoneyCount = value;
            }
        }

        private int m_iXpCount = 0;
        /// <summary>
        /// Same pattern as Golds: OnXpChanges gets (old, new) before the value is stored, and only
        /// when the value actually changes.
        /// </summary>
        public int Xp
        {
            get { return m_iXpCount; }

            set
            {
                if (m_iXpCount != value && OnXpChanges != null)
                    OnXpChanges(m_iXpCount, value);
                m_iXpCount = value;
            }
        }

		public IRcListener Listener
		{
			get{ return m_listener; }
		}
		
        public ERcConnectState ConnectState { get; private set; }
        public int AccountId { get; set; }

		public bool IsClanLeader
		{
			get
			{
				// False whenever no clan info is loaded.
				return ClanInfo != null ? ClanInfo.m_leaderId == AccountId : false;
			}
		}

        public int ClanId { get; set; }
        public string UserName { get; set; }
        public string Token { get; set; }

        public int AccountType { get; set; }

        public ActiveUpgrade ActiveUpgrade { get; set; }

        public int AccountCreateSecondsTime { get; set; }

        public float LoginTime { get; set; }

        /// <summary>
        /// Absolute local end time; VipEndSecondsTime converts it to and from a count of remaining
        /// seconds.
        /// </summary>
        private System.DateTime m_vipTimeEnd;
        /// <summary>
        /// Setting 3600 stores now plus one hour, so a read ten minutes later returns 3000. After
        /// expiry the value goes negative. The int cast drops the fractional part of the seconds.
        /// </summary>
        public int VipEndSecondsTime
        {
            get
            {
                return (int)(m_vipTimeEnd - System.DateTime.Now).TotalSeconds;
            }
            set
            {
                m_vipTimeEnd = System.DateTime.Now.AddSeconds(value);
            }
        }

        /// <summary>
        /// A VIP clan makes the account VIP regardless of its own remaining time.
        /// </summary>
        public bool IsVip
        {
            get
            {
                if (ClanInfo != null && ClanInfo.m_vipClan)
                    return true;
                return VipEndSecondsTime > 0;
            }
        }

        /// <summary>
        /// Rewards are keyed by token, so a repeated token replaces the earlier reward.
        /// </summary>
        Dictionary<string, Rc2Cl_HaveReward> m_rewards = new Dictionary<string, Rc2Cl_HaveReward>();
        /// <summary>
        /// Builds a new list on every read, so callers can't change the stored set through it. The
        /// order follows dictionary enumeration.
        /// </summary>
        public List<Rc2Cl_HaveReward> Rewards
        {
            get
            {
                List<Rc2Cl_HaveReward> rewards = new List<Rc2Cl_HaveReward>();
                foreach (KeyValuePair<string, Rc2Cl_HaveReward> item in m_rewards)
                    rewards.Add(item.Value);
                return rewards;
            }
        }

        TopPlayers m_topPlayers = new TopPlayers();
        List<GameServerInfo> m_gameServers = new List<GameServerInfo>();

        /// <summary>
        /// Leaves ConnectState at DISCONNECT; no connection is attempted until Init is called.
        /// </summary>
        public Rc(
			IRcListener listener,
			NetSettings settings)
		{
			m_listener = listener;
			m_settings = settings;

            Instance = this;

			ConnectState = ERcConnectState.DISCONNECT;
            this.ActiveUpgrade = null;
		}

		/// <summary>
		/// If Connect fails at once, returns false without registering operations or changing
		/// ConnectState. On success the state stays WAITING_FOR_CONNECT until OnStatusChanged
		/// reports Connect.
		/// </summary>
		public bool Init(Peer photonPeer)
		{
            m_peer = photonPeer;
            // Photon's DisconnectTimeout is in milliseconds, so this allows 40 seconds.
            m_peer.DisconnectTimeout = 40000;

			string sServerAddress = m_settings.DeterminatedServerAddress;
			Debug.Log("Connect to RC: " + sServerAddress);
			if (!photonPeer.Connect(m_settings.DeterminatedServerAddress, "Robots.Reseption"))
				return false;

            // Only the reward cache is reset here; friends, items, chat and the other state keep
            // their values across a new Init.
            m_rewards.Clear();

			ConnectState = ERcConnectState.WAITING_FOR_CONNECT;

            //register operations in m_peer

            m_peer.OpManager.Register(new Operations.Login());
            m_peer.OpManager.Register(new Operations.GameRequest());
            m_peer.OpManager.Register(new Operations.TryBuyVehicle());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryChangeName());
            m_peer.OpManager.Register(new Operations.Cl2Sv_BuyGolds());
            m_peer.OpManager.Register(new Operations.Cl2Rc_ChatMessage());
            m_peer.OpManager.Register(new Operations.Cl2Rc_ChatState());
            m_peer.OpManager.Register(new Operations.Cl2Rc_ChatBan());
            m_peer.OpManager.Register(new Operations.Cl2Rc_FindFriend());
            m_peer.OpManager.Register(new Operations.Cl2Rc_GetUserInfo());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryAddFriend());
            m_peer.OpManager.Register(new Operations.Cl2Rc_AddFriendSuccess());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryAddToGroup());
            m_peer.OpManager.Register(new Operations.Cl2Rc_AddToGroupSuccess());
            m_peer.OpManager.Register(new Operations.Cl2Rc_GroupAction());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryStartUpgrade());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryEndUpgrade());
            m_peer.OpManager.Register(new Operations.Cl2Rc_GetReward());
            m_peer.OpManager.Register(new Operations.Cl2Rc_GetTopInfo());
            m_peer.OpManager.Register(new Operations.Cl2Rc_BuyVip());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TrySaveLoadAcc());
            m_peer.OpManager.Register(new Operations.Cl2Rc_GetGameServersList());
            m_peer.OpManager.Register(new Operations.Cl2Rc_UpdateGameServersInfo());
            m_peer.OpManager.Register(new Operations.Cl2Rc_CreateCustomGame());
            m_peer.OpManager.Register(new Operations.Cl2Rc_GetOpenGameRooms());
            m_peer.OpManager.Register(new Operations.Cl2Rc_JoinToCustomGame());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryCreateClan());
            m_peer.OpManager.Register(new Operations.Cl2Rc_GetTopClans());
            m_peer.OpManager.Register(new Operations.Cl2Rc_GetClanInfo());
            m_peer.OpManager.Register(new Operations.Cl2Rc_KickFromClan());
            m_peer.OpManager.Register(new Operations.Cl2Rc_ServerQuestionResult());
            m_peer.OpManager.Register(new Operations.Cl2Rc_InviteToClan());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryBuyWeapon());
            m_peer.OpManager.Register(new Operations.Cl2Rc_TryBuyCustomItem());
            m_peer.OpManager.Register(new Operations.Cl2Rc_DeleteFriend());


			return true;
		}

        /// <summary>
        /// Linear scan of Items, which must be assigned before the call, because a foreach over a
        /// null list throws.
        /// </summary>
        public bool IsHaveWeapon(int weaponId)
        {
            foreach (StaticData.item item in Items)
            {
                if (item.weapon_id.Value == weaponId) return true;
            }
            return false;
        }

        /// <summary>
        /// Same scan as IsHaveWeapon, matched on custom_item_id instead.
        /// </summary>
        public bool IsHaveCustomItem(int customId)
        {
            foreach (StaticData.item item in Items)
            {
                if (item.custom_item_id.Value == customId) return true;
            }
            return false;
        }

        public void ClearRewardsCash()
        {
            m_rewards.Clear();
        }

        /// <summary>
        /// Does nothing before Init; once a peer is set, each call services it.
        /// </summary>
        public void Update()
        {
            if (m_peer != null)
                m_peer.Service();
        }

        /// <summary>
        /// Adds only the amounts recorded for this avatar id and leaves Money untouched. The
        /// additions go through the setters, so the change callbacks fire.
        /// </summary>
        public void OnGameEnd(GameEnd data, int avatarId)
        {
            if(data.m_arAddGolds.ContainsKey(avatarId))
                Golds += data.m_arAddGolds[avatarId];
            if(data.m_arXp.ContainsKey(avatarId))
                Xp += data.m_arXp[avatarId];
        }

        /// <summary>
        /// Each addition goes through its setter, so an amount of zero leaves that value equal and
        /// raises nothing.
        /// </summary>
        public void OnGameEnd(int money, int golds, int xp)
        {
            Money += money;
            Golds += golds;
            Xp += xp;
        }

        public void TryBuyVehicle(int iVehicleId, string orderId, string signature, string strSaleToken, System.Action<IOperationHandler, EOpRet> callback = null)
        {
            Operations.TryBuyVehicle.SendRequest(this, iVehicleId, orderId, signature, strSaleToken, callback);
        }

        /// <summary>
        /// Both money and gold purchases use Cl2Sv_BuyGolds. This method passes the order id and
        /// signature with the flag set to false, while TryBuyGold passes empty strings with the
        /// flag set to true.
        /// </summary>
        public void TryBuyMoney(int iCount, string orderId, string signature, System.Action<IOperationHandler, EOpRet> callback = null)
        {
            Operations.Cl2Sv_BuyGolds.SendRequest(this, orderId, signature, iCount, false, callback);
        }

        public void TryBuyGold(int iCount, System.Action<IOperationHandler, EOpRet> callback = null)
        {
            Operations.Cl2Sv_BuyGolds.SendRequest(this, "", "", iCount, true, callback);
        }

        /// <summary>
        /// Sent without a completion callback.
        /// </summary>
        public void TryBanChat(int iChannel, string strName, string strMessage, int iHours, int iAccId)
        {
            Operations.Cl2Rc_ChatBan.SendRequest(this, iChannel, strName, strMessage, iHours, iAccId);
        }

		/// <summary>
		/// Returns false without logging when Init hasn't set a peer. A refusal by the operation
		/// manager is logged with the operation type and also returned as false.
		/// </summary>
		public bool RequestOperation(
			Common.Operations.EType eType,
			IOperationHandler handler,
			System.Action<IOperationHandler, EOpRet> finishCallback,
			bool bReliable = false)
		{
			if (m_peer == null)
				return false;

			bool bSuccess = m_peer.OpManager.RequestOperation(eType, handler, finishCallback, bReliable);
            if (bSuccess == false)
                Debug.Log("Invalid operation request! " + eType);
            return bSuccess;
		}

		/// <summary>
		/// Forwards Photon's debug output to the Unity log, prefixed with its level.
		/// </summary>
		public void DebugReturn(DebugLevel level, string message)
		{
			Debug.Log(level + " : " + message);
		}


		/// <summary>
		/// EventDataReader receives this object as its IEventDataDb, so the event code is resolved
		/// through IEventDataDb.Instance below. Codes that method doesn't map give a null handler
		/// and an error log.
		/// </summary>
		public void OnEvent(EventData eventData)
		{
			IEventHandler eventHandler = EventDataReader.ReadData(this, eventData.Code, eventData.Parameters);

			if(eventHandler != null)
				eventHandler.Exec();
			else
				Debug.LogError("RC_NET: Invalid reading event data! Event:" + (EDataType)eventData.Code);
		}

		/// <summary>
		/// Casts Photon's raw operation and return codes to the shared enums before passing the
		/// response and its parameters to the operation manager.
		/// </summary>
		public void OnOperationResponse(OperationResponse operationResponse)
		{
            m_peer.OpManager.OnOperationResponsed((Common.Operations.EType)operationResponse.OperationCode, operationResponse.Parameters, (ReturnCode)operationResponse.ReturnCode);
		}

		/// <summary>
		/// Status codes other than Connect and the five disconnect kinds are ignored and leave
		/// ConnectState unchanged.
		/// </summary>
		public void OnStatusChanged(StatusCode statusCode)
		{
            switch (statusCode)
            {
                case StatusCode.Connect:
                    {
                        ConnectState = ERcConnectState.CONNECT;
                        m_listener.OnConnect();
                    }
                    break;

                case StatusCode.Disconnect:
                case StatusCode.TimeoutDisconnect:
                case StatusCode.DisconnectByServer:
                case StatusCode.DisconnectByServerUserLimit:
                case StatusCode.DisconnectByServerLogic:
                    {
                        ConnectState = ERcConnectState.DISCONNECT;
                        // A disconnect drops the group, while clan, friends, items and currency
                        // stay as they were.
                        Group = null;
                        m_listener.OnDisconnect(statusCode);
                    }
                    break;
            }
		}

		/// <summary>
		/// Returns the stored list itself, so later private messages show up in it. For a channel
		/// with no stored messages, a new empty list is returned and is not stored.
		/// </summary>
		public List<SChatMessage> GetChatMessages(int iChannelId)
		{
			List<SChatMessage> arMessages;
			if (m_arChatMessages.TryGetValue(iChannelId, out arMessages))
				return arMessages;
			return new List<SChatMessage>();
		}

        /// <summary>
        /// Maps each supported event type to a handler bound to one of the OnEvent_ methods. Any
        /// other type returns null, which OnEvent logs as an error.
        /// </summary>
        IEventHandler IEventDataDb.Instance(EDataType type)
        {
            switch (type)
            {
                case EDataType.Rc2Cl_JoinGame:
                    return new EventHandler<Common.NetData.Rc2Cl_JoinGame>(OnEvent_Rc2Cl_JoinGame);

                case EDataType.Rc2Cl_StartSale:
                    return new EventHandler<Common.NetData.Rc2Cl_StartSale>(OnEvent_Rc2Cl_StartSale);

                case EDataType.Rc2Cl_ChatMessage:
                    return new EventHandler<Common.NetData.Rc2Cl_ChatMessage>(OnEvent_Rc2Cl_ChatMessage);

                case EDataType.Rc2Cl_AddFriendRequest:
                    return new EventHandler<Common.NetData.Rc2Cl_AddFriendRequest>(OnEvent_Rc2Cl_AddFriendRequest);

                case EDataType.Rc2Cl_ChangeFriendState:
                    return new EventHandler<Common.NetData.Rc2Cl_ChangeFriendState>(OnEvent_Rc2Cl_ChangeFriendState);

                case EDataType.Rc2Cl_ChangeGroupState:
                    return new EventHandler<Common.NetData.Rc2Cl_ChangeGroupState>(OnEvent_Rc2Cl_ChangeGroupState);

                case EDataType.Rc2Cl_GroupRequest:
                    return new EventHandler<Common.NetData.Rc2Cl_GroupRequest>(OnEvent_Rc2Cl_GroupRequest);

                case EDataType.Rc2Cl_ChangeItemUpgrade:
                    return new EventHandler<Common.NetData.Rc2Cl_ChangeItemUpgrade>(OnEvent_Rc2Cl_ChangeItemUpgrade);

                case EDataType.Rc2Cl_HaveReward:
                    return new EventHandler<Common.NetData.Rc2Cl_HaveReward>(OnEvent_Rc2Cl_HaveReward);

                case EDataType.Rc2Cl_UpdateStaticDb:
                    return new EventHandler<Rc2Cl_UpdateStaticDb>(OnEvent_Rc2Cl_UpdateStaticDb);

                case EDataType.Rc2Cl_QuestionTask:
                    return new EventHandler<Rc2Cl_QuestionTask>(OnEvent_Rc2Cl_QuestionTask);

                case EDataType.Rc2Cl_UpdateClanInfo:
                    return new EventHandler<Rc2Cl_UpdateClanInfo>(OnEvent_Rc2Cl_UpdateClanInfo);
            }
            return null;
        }

        /// <summary>
        /// A new sale replaces any earlier SalesInfo before OnStartSales is raised.
        /// </summary>
        private void OnEvent_Rc2Cl_StartSale(Common.NetData.Rc2Cl_StartSale data)
        {
            SalesInfo = new SalesInfo();
            SalesInfo.token = data.m_saleToken;
            SalesInfo.vehicleId = data.m_vehicleId;
            if (OnStartSales != null)
                OnStartSales(data.m_saleToken, data.m_vehicleId);
        }

        private void OnEvent_Rc2Cl_JoinGame(Common.NetData.Rc2Cl_JoinGame data)
        {
            if (OnRequestJoinGame != null)
                OnRequestJoinGame(data.m_host, data.m_levelName);
        }


        /// <summary>
        /// Converts the network message into an SChatMessage, stores it if it is private, then
        /// passes it to OnChatMessageResponce.
        /// </summary>
        private void OnEvent_Rc2Cl_ChatMessage(Common.NetData.Rc2Cl_ChatMessage data)
        {
            SChatMessage chatMessage = new SChatMessage();

            chatMessage.m_iAccId = data.m_messagerAccId;
            chatMessage.m_iChannelId = data.m_channelId;
            chatMessage.m_strName = data.m_name;
            chatMessage.m_strMessage = data.m_message;
            chatMessage.m_iMessageId = data.m_messageId;
            chatMessage.m_iAccountType = data.m_accountType;
            chatMessage.m_eType = (Common.Operations.EChatMessageType)data.m_messageType;
            chatMessage.m_isVip = data.m_isVip != 0;

            System.DateTime tUTCTime = System.DateTime.UtcNow;
            // m_time is treated as minutes since UTC midnight, and its difference from the current
            // UTC minute of day is applied to local time. For example, m_time 600 (10:00) at UTC
            // 10:05 gives a shift of -5, so at local 13:05 the message shows 13:00.
            int iMinutesShift = data.m_time - (tUTCTime.Hour * 60 + tUTCTime.Minute);
            System.DateTime tRealTime = System.DateTime.Now.AddMinutes(iMinutesShift);
            // Only the minutes are zero-padded, so a time like 9:05 has no leading zero in the
            // hour.
            chatMessage.m_strTime = tRealTime.Hour.ToString() + ":" + (tRealTime.Minute < 10 ? ("0" + tRealTime.Minute) : tRealTime.Minute.ToString());
            
            if (data.m_messageType == (byte)Common.Operations.EChatMessageType.ePRIVATE)
            {
                List<SChatMessage> arMessages = null;
                if (!m_arChatMessages.TryGetValue(data.m_channelId, out arMessages))
                {
                    arMessages = new List<SChatMessage>();
                    m_arChatMessages.Add(data.m_channelId, arMessages);
                }
                // The server's message id is replaced by the message's index in its channel list,
                // so ids run 0, 1, 2 and so on per channel.
                chatMessage.m_iMessageId = arMessages.Count;
                arMessages.Add(chatMessage);

                // Marks the channel as having unread messages; adding a channel that is already
                // marked changes nothing.
                m_arNewMessagesInChannels.Add(data.m_channelId);
            }

            // Raised for every message type, after any storage.
            if (OnChatMessageResponce != null)
                OnChatMessageResponce(chatMessage);
        }
        private void OnEvent_Rc2Cl_AddFriendRequest(Rc2Cl_AddFriendRequest data)
        {
            if(OnAddFriendRequest != null)
                OnAddFriendRequest(data);
        }
        /// <summary>
        /// Friends must be non-null. A matching friend is updated whatever m_friend says. An
        /// unknown id is added only when m_friend is true, and nothing is removed here.
        /// </summary>
        private void OnEvent_Rc2Cl_ChangeFriendState(Rc2Cl_ChangeFriendState data)
        {
            bool find = false;
            foreach(FriendInfo friend in Friends)
            {
                if(friend.id == data.m_friendId)
                {
                    friend.name = data.m_name;
                    friend.online = data.m_online;
                    find = true;
                    break;
                }
            }

            if (!find && data.m_friend)
            {
                Friends.Add(new FriendInfo() { id = data.m_friendId, name = data.m_name, online = data.m_online });
            }

            if(OnChangeFriendState != null)
                OnChangeFriendState(data);
        }

        /// <summary>
        /// Without a group, only a create command does anything. With a group, a delete command
        /// drops it, and every other command, including another create, goes to
        /// Group.ProcessRcEvent. The callback always fires after the state change.
        /// </summary>
        private void OnEvent_Rc2Cl_ChangeGroupState(Rc2Cl_ChangeGroupState data)
        {
            if (Group == null)
            {
                if (data.m_state == (byte)EGroupStateCommand.eCREATE_GROUP)
					Group = new Group(data.m_accId, data.m_name);
            }
            else
            {
                if (data.m_state == (byte)EGroupStateCommand.eDELETE_GROUP)
                {
					Group = null;
                }
                else
                {
					Group.ProcessRcEvent(data);
                }
            }
            if (OnChangeGroupState != null)
                OnChangeGroupState(data);
        }
        private void OnEvent_Rc2Cl_GroupRequest(Rc2Cl_GroupRequest data)
        {
            if (OnGroupRequest != null)
                OnGroupRequest(data);
        }
        /// <summary>
        /// Items must be non-null. Updates the five upgrade levels of the first item with the same
        /// vehicle id. If none matches, nothing changes, but the callback still fires.
        /// </summary>
        void OnEvent_Rc2Cl_ChangeItemUpgrade(Rc2Cl_ChangeItemUpgrade data)
        {
            foreach (var item in Items)
            {
                if (item.vehicle_id.Value == data.m_vehicleId)
                {
                    item.upgrade_armor.Value = data.m_upgradeArmor;
                    item.upgrade_engine.Value = data.m_upgradeEngine;
                    item.upgrade_gun.Value = data.m_upgradeGun;
                    item.upgrade_tower.Value = data.m_upgradeTower;
                    item.upgrade_track.Value = data.m_upgradeTrack;
                    break;
                }
            }

            if (OnChangeItemUpgrade != null)
                OnChangeItemUpgrade(data);
        }

        /// <summary>
        /// Inserts or replaces by token, so only the latest reward per token is kept.
        /// </summary>
        private void OnEvent_Rc2Cl_HaveReward(Rc2Cl_HaveReward data)
        {
            if (!m_rewards.ContainsKey(data.m_token))
                m_rewards.Add(data.m_token, data);
            else
                m_rewards[data.m_token] = data;
            if (OnHaveReward != null)
                OnHaveReward(data);
        }

        /// <summary>
        /// Each of the four replication tables is cleared and then refilled from the event,
        /// replacing its whole content; no callback is raised.
        /// </summary>
        private void OnEvent_Rc2Cl_UpdateStaticDb(Common.NetData.Rc2Cl_UpdateStaticDb obj)
        {
            var rep = StaticDb.Instance.GetReplicationTables();

            rep.bullet.Clear();
            foreach(var pair in obj.m_replication.bullet)
            {
                rep.bullet.Add(pair.Key, pair.Value);
            }

            rep.interactor.Clear();
            foreach (var pair in obj.m_replication.interactor)
            {
                rep.interactor.Add(pair.Key, pair.Value);
            }

            rep.vehicle.Clear();
            foreach (var pair in obj.m_replication.vehicle)
            {
                rep.vehicle.Add(pair.Key, pair.Value);
            }

            rep.weapon.Clear();
            foreach (var pair in obj.m_replication.weapon)
            {
                rep.weapon.Add(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Every received task is kept, and the callback gets the same object that was appended.
        /// </summary>
        void OnEvent_Rc2Cl_QuestionTask(Common.NetData.Rc2Cl_QuestionTask task)
        {
            if (Tasks == null)
                Tasks = new List<Rc2Cl_QuestionTask>();

            Tasks.Add(task);

            if (OnServerQuestionTask != null)
                OnServerQuestionTask(task);
        }

        /// <summary>
        /// A positive clan id arriving while ClanId is -1 disconnects the peer and updates nothing.
        /// Otherwise ClanId is stored and ClanInfo is cleared, so IsClanLeader and clan VIP read
        /// false until ClanInfo is assigned again. Fresh info is then requested for that id, even a
        /// zero or negative one, with no callback.
        /// </summary>
        void OnEvent_Rc2Cl_UpdateClanInfo(Rc2Cl_UpdateClanInfo obj)
        {
            if (ClanId == -1 && obj.m_clanId > 0)
            {
                m_peer.Disconnect();
                return;
            }
            ClanId = obj.m_clanId;
            ClanInfo = null;

            Operations.Cl2Rc_GetClanInfo.SendRequest(this, obj.m_clanId);
        }
	}
}

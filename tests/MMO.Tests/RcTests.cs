/*
 * Exercises the Rc client against RcServer, one test class per feature: connect and login,
 * purchases, games, chat, friends, groups, upgrades, rewards, top lists, clans, account and static
 * data. Each test builds a fresh RcServer, starts client operations through Rc methods or the Ops
 * SendRequest helpers, checks the request the client put on the peer with Request, then answers
 * with Answer or pushes events with Send. Because both pump the client before returning,
 * assertions on Rc state, Heard or a Callback follow directly. The static data test writes the
 * global StaticDb.Instance, state shared beyond a single RcServer.
 */
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using MMO.Client.Unity.Reseption;
using MMO.Common;
using MMO.Common.NetData;
using MMO.Common.Operations;
using Xunit;
using Ops = MMO.Client.Unity.Operations;

namespace MMO.Tests
{
    public class RcConnectAndLoginTests
    {
        [Fact]
        public void ConnectLoginAndDisconnect()
        {
            var server = new RcServer();
            var rc = server.Rc;

            // The constructor already connected and logged in; the connect callback comes before
            // the login callback, which reports the account id and token from the answer.
            Assert.Equal(new[] { "connect", "login 5 token" }, server.Heard);
            Assert.Equal(ERcConnectState.CONNECT, rc.ConnectState);
            // The first operation sent is the login, and it must carry the client's data version;
            // the pattern gives null when From does not return a Login.Request, which fails the
            // comparison.
            Assert.Equal(StaticData.Data.DATA_VERSION, new Login.Request().From(server.Peer.SentOperations[0].Parameters) is Login.Request r ? r.m_dataVersion : null);
            Assert.Equal(5, rc.AccountId);
            Assert.Equal("token", rc.Token);
            Assert.Equal(10, rc.Golds);
            Assert.Equal(20, rc.Money);
            Assert.Equal(30, rc.Xp);
            Assert.Equal("me", rc.UserName);
            // The login's vehicles dictionary is keyed by item id, so key 100 becomes the item id
            // while the SItemInfo fields fill vehicle, gun upgrade and weapon.
            var item = Assert.Single(rc.Items);
            Assert.Equal(100, item.id.Value);
            Assert.Equal(7, item.vehicle_id.Value);
            Assert.Equal(2, item.upgrade_gun.Value);
            // A weapon id of -1 in the answer is expected to arrive as a null field, not as the
            // value -1.
            Assert.True(item.weapon_id.m_isNull);
            // Friend state byte 1 is expected as online true and 0 as false, listed in the order
            // ids 8 and 9 were sent.
            Assert.Equal(new[] { "ann:True", "bob:False" }, rc.Friends.Select(f => f.name + ":" + f.online));

            // A group is created first so the disconnect below can be shown to clear it.
            server.Send(new Rc2Cl_ChangeGroupState(5, EGroupStateCommand.eCREATE_GROUP, "me"));
            Assert.NotNull(rc.Group);
            // Disconnect only changes the peer; the client notices on its next Update, which is
            // expected to report DISCONNECT, drop the group and pass the status code to the
            // listener.
            server.Peer.Disconnect();
            rc.Update();
            Assert.Equal(ERcConnectState.DISCONNECT, rc.ConnectState);
            Assert.Null(rc.Group);
            Assert.Equal("disconnect Disconnect", server.Heard.Last());
        }

        [Fact]
        public void AFailedLoginFillsNothing()
        {
            // Not logged in, so this test sends its own login and answers it with a failed type.
            var server = new RcServer(false);
            Ops.Login.SendRequest(server.Rc, "guid");
            // The answer still carries account id 9, yet with eFAULED the client must keep account
            // 0, no items and no login callback.
            server.Answer(EType.Login, new Login.Response { m_eLoginType = ELoginType.eFAULED, m_iAccontId = 9 });
            Assert.Equal(0, server.Rc.AccountId);
            Assert.Null(server.Rc.Items);
            Assert.Equal(new[] { "connect" }, server.Heard);
        }
    }

    public class RcPurchaseTests
    {
        [Fact]
        public void SuccessfulPurchasesUpdateTheAccount()
        {
            var server = new RcServer();
            var rc = server.Rc;

            // A successful gold purchase replaces Golds and Money with the answer's totals instead
            // of adding: gold 10 becomes 760 and money 20 becomes 0.
            rc.TryBuyGold(2500);
            Assert.Equal(2500, server.Request<Cl2Sv_BuyGolds.Request>(EType.Cl2Sv_BuyGolds).m_iGolds);
            server.Answer(EType.Cl2Sv_BuyGolds, new Cl2Sv_BuyGolds.Response { m_bSuccess = true, m_iGolds = 760, m_iMoney = 0 });
            Assert.Equal(760, rc.Golds);
            Assert.Equal(0, rc.Money);

            // A money purchase reuses the Cl2Sv_BuyGolds operation with order and signature; item
            // 101 with vehicle id 55 in the answer is then found by IsHaveCustomItem(55).
            rc.TryBuyMoney(500, "order", "sig");
            Assert.Equal("order", server.Request<Cl2Sv_BuyGolds.Request>(EType.Cl2Sv_BuyGolds).m_strOrder);
            server.Answer(EType.Cl2Sv_BuyGolds, new Cl2Sv_BuyGolds.Response { m_bSuccess = true, m_iGolds = 760, m_iMoney = 500, m_iItemId = 101, m_iVehicleId = 55 });
            Assert.Equal(500, rc.Money);
            Assert.True(rc.IsHaveCustomItem(55));

            // A bought vehicle is added as a new item carrying the answer's item id and vehicle
            // id, and gold takes the answer's total of 1.
            rc.TryBuyVehicle(3, "o", "s", "sale");
            Assert.Equal("sale", server.Request<TryBuyVehicle.Request>(EType.TryBuyVehicle).m_strSaleToken);
            server.Answer(EType.TryBuyVehicle, new TryBuyVehicle.Response { m_bSuccess = true, m_iGolds = 1, m_iMoney = 2, m_iItemId = 102, m_iVehicleId = 3 });
            Assert.Contains(rc.Items, i => i.id.Value == 102 && i.vehicle_id.Value == 3);
            Assert.Equal(1, rc.Golds);

            Assert.False(rc.IsVip);
            Ops.Cl2Rc_BuyVip.SendRequest(rc, "vip", "o", "t");
            // The VIP end arrives as seconds from now and is read back as remaining seconds, so
            // the range 3590 to 3600 allows for time passing before the read.
            server.Answer(EType.Cl2Rc_BuyVip, new Cl2Rc_BuyVip.Response { m_bSuccess = true, m_golds = 3, m_money = 4, m_vipTimeEndSeconds = 3600 });
            Assert.True(rc.IsVip);
            Assert.InRange(rc.VipEndSecondsTime, 3590, 3600);

            Ops.Cl2Rc_TryBuyWeapon.SendRequest(rc, 12);
            Assert.Equal(12, server.Request<Cl2Rc_TryBuyWeapon.Request>(EType.Cl2Rc_TryBuyWeapon).m_weaponId);
            server.Answer(EType.Cl2Rc_TryBuyWeapon, new Cl2Rc_TryBuyWeapon.Response { m_success = true, m_itemId = 103, m_weaponId = 12, m_golds = 5, m_money = 6 });
            Assert.True(rc.IsHaveWeapon(12));

            Ops.Cl2Rc_TryBuyCustomItem.SendRequest(rc, 77);
            server.Answer(EType.Cl2Rc_TryBuyCustomItem, new Cl2Rc_TryBuyCustomItem.Response { m_success = true, m_itemId = 104, m_customItemId = 77, m_golds = 7, m_money = 8 });
            Assert.True(rc.IsHaveCustomItem(77));
            Assert.Equal(7, rc.Golds);
            Assert.Equal(8, rc.Money);
            // Login item 100 plus items 101, 102, 103 and 104 from the money, vehicle, weapon and
            // custom item purchases gives five; the VIP purchase adds no item.
            Assert.Equal(5, rc.Items.Count);
        }

        [Fact]
        public void AFailedPurchaseChangesNothing()
        {
            var server = new RcServer();
            var rc = server.Rc;
            // Two callbacks separate an answer the server refused from an operation that failed
            // outright.
            var refused = new Callback();
            var failed = new Callback();

            rc.TryBuyGold(2500, refused.Heard);
            // m_bSuccess false with totals of 999: the operation itself completes, so the callback
            // gets SUCCESS, but none of the totals may be applied.
            server.Answer(EType.Cl2Sv_BuyGolds, new Cl2Sv_BuyGolds.Response { m_bSuccess = false, m_iGolds = 999, m_iMoney = 999 });
            rc.TryBuyVehicle(3, "o", "s", "", failed.Heard);
            // Success flag true but ReturnCode.Fatal: the return code decides, the callback gets
            // FAULED and neither the item nor the gold is taken.
            server.Answer(EType.TryBuyVehicle, new TryBuyVehicle.Response { m_bSuccess = true, m_iGolds = 999, m_iItemId = 5 }, ReturnCode.Fatal);
            Ops.Cl2Rc_TryBuyWeapon.SendRequest(rc, 12);
            server.Answer(EType.Cl2Rc_TryBuyWeapon, new Cl2Rc_TryBuyWeapon.Response { m_success = false, m_golds = 999 });
            Ops.Cl2Rc_BuyVip.SendRequest(rc, "vip", "o", "t");
            server.Answer(EType.Cl2Rc_BuyVip, new Cl2Rc_BuyVip.Response { m_bSuccess = false, m_vipTimeEndSeconds = 3600 });

            Assert.Equal(EOpRet.SUCCESS, refused.Result);
            Assert.Equal(EOpRet.FAULED, failed.Result);
            // Every answer above was refused or failed, so the login values stay: gold 10, money
            // 20, the single login item and no VIP.
            Assert.Equal(10, rc.Golds);
            Assert.Equal(20, rc.Money);
            Assert.Single(rc.Items);
            Assert.False(rc.IsVip);
        }
    }

    public class RcGamesTests
    {
        [Fact]
        public void GameRequestJoinServersAndCustomGames()
        {
            var server = new RcServer();
            var rc = server.Rc;
            var request = new Callback();
            // An empty response with ReturnCode Ok is enough for the callback to report SUCCESS.
            Ops.GameRequest.SendRequest(rc, 7, request.Heard);
            Assert.Equal(7, server.Request<GameRequest.Request>(EType.GameRequest).m_iVehicleId);
            server.Answer(EType.GameRequest, new GameRequest.Response());
            Assert.Equal(EOpRet.SUCCESS, request.Result);

            string joined = null;
            // The join event is handed to OnRequestJoinGame as host and level name.
            rc.OnRequestJoinGame = (host, level) => joined = host + "/" + level;
            server.Send(new Rc2Cl_JoinGame { m_host = "game:1", m_levelName = "map" });
            Assert.Equal("game:1/map", joined);

            Ops.Cl2Rc_GetGameServersList.SendRequest(rc);
            server.Answer(EType.Cl2Rc_GetGameServersList, new Cl2Rc_GetGameServersList.Response { m_servers = new Dictionary<string, string> { { "eu", "eu:5055" } } });
            // Each listed server keeps the connection string from the answer and starts with a
            // ping of -1.
            var info = Assert.Single(rc.GameServers);
            Assert.Equal("eu:5055", info.connectionString);
            Assert.Equal(-1, info.ping);
            // Measured pings go back as a map from server name to ping, keyed by the same names
            // the list used.
            Ops.Cl2Rc_UpdateGameServersInfo.SendRequest(rc, new Dictionary<string, int> { { "eu", 40 } });
            Assert.Equal(40, server.Request<Cl2Rc_UpdateGameServersInfo.Request>(EType.Cl2Rc_UpdateGameServersInfo).m_serversInfo["eu"]);

            Ops.Cl2Rc_CreateCustomGame.SendRequest(rc, 7, 8, "eu", "pw");
            // Only the request is checked; the second argument of SendRequest becomes
            // m_maxPlayers.
            var create = server.Request<Cl2Rc_CreateCustomGame.Request>(EType.Cl2Rc_CreateCustomGame);
            Assert.Equal(8, create.m_maxPlayers);
            Assert.Equal("pw", create.m_password);
            var rooms = new Callback();
            Ops.Cl2Rc_GetOpenGameRooms.SendRequest(rc, rooms.Heard);
            server.Answer(EType.Cl2Rc_GetOpenGameRooms, new Cl2Rc_GetOpenGameRooms.Response { m_rooms = new List<SGameRoomInfo> { new SGameRoomInfo { m_guid = "g1" } } });
            // Open rooms are read back only through the handler's response, not from Rc state.
            Assert.Equal("g1", rooms.Response<Cl2Rc_GetOpenGameRooms.Response>().m_rooms[0].m_guid);
            Ops.Cl2Rc_JoinToCustomGame.SendRequest(rc, "g1", "pw");
            Assert.Equal("g1", server.Request<Cl2Rc_JoinToCustomGame.Request>(EType.Cl2Rc_JoinToCustomGame).m_guid);
        }
    }

    public class RcChatTests
    {
        [Fact]
        public void MessagesStateBanAndTheChatEvent()
        {
            var server = new RcServer();
            var rc = server.Rc;
            // A 300-character message is expected to be cut to 250 characters before sending,
            // while a short one goes out unchanged.
            Ops.Cl2Rc_ChatMessage.SendRequest(rc, 3, EChatMessageType.ePRIVATE, new string('x', 300));
            Assert.Equal(250, server.Request<Cl2Rc_ChatMessage.Request>(EType.Cl2Rc_ChatMessage).m_message.Length);
            Ops.Cl2Rc_ChatMessage.SendRequest(rc, 3, EChatMessageType.eGLOBAL, "hi");
            Assert.Equal("hi", server.Request<Cl2Rc_ChatMessage.Request>(EType.Cl2Rc_ChatMessage).m_message);
            Ops.Cl2Rc_ChatState.SendRequest(rc, 3, EChatSatet.LEAVE, 12);
            Assert.Equal(12, server.Request<Cl2Rc_ChatState.Request>(EType.Cl2Rc_ChatState).m_iMessageId);
            rc.TryBanChat(3, "bad", "msg", 2, 44);
            // The last argument of TryBanChat becomes the account id of the ban request.
            Assert.Equal(44, server.Request<Cl2Rc_ChatBan.Request>(EType.Cl2Rc_ChatBan).m_iAccId);

            var heard = new List<SChatMessage>();
            rc.OnChatMessageResponce = heard.Add;
            var now = System.DateTime.UtcNow;
            // m_time is the current UTC time as minutes since midnight, so 13:07 UTC sends 787;
            // the client is expected to show it converted to local time.
            server.Send(new Rc2Cl_ChatMessage { m_messageType = 1, m_channelId = 9, m_name = "ann", m_message = "psst", m_time = now.Hour * 60 + now.Minute, m_isVip = 1 });
            // A type 0 message on channel 1 still reaches the handler but is not stored under its
            // channel.
            server.Send(new Rc2Cl_ChatMessage { m_messageType = 0, m_channelId = 1, m_message = "all" });

            // Both messages reach OnChatMessageResponce, but only the type 1 message is kept,
            // under channel 9 as ePRIVATE, and channel 9 is listed as unread.
            Assert.Equal(2, heard.Count);
            var kept = Assert.Single(rc.GetChatMessages(9));
            Assert.Equal("psst", kept.m_strMessage);
            Assert.True(kept.m_isVip);
            Assert.Equal(EChatMessageType.ePRIVATE, kept.m_eType);
            var local = System.DateTime.Now;
            // The local hour is unpadded and the minute padded to two digits, so 9:05 rather than
            // 09:05 or 9:5.
            Assert.Equal(local.Hour + ":" + local.Minute.ToString("00"), kept.m_strTime);
            Assert.Empty(rc.GetChatMessages(1));
            Assert.Equal(new[] { 9 }, rc.NotReadedMessages);
        }
    }

    public class RcFriendsTests
    {
        [Fact]
        public void FindInfoAddAndDelete()
        {
            var server = new RcServer();
            var rc = server.Rc;
            var found = new Callback();
            // The search text goes out as m_name; matches come back only through the callback,
            // keyed by account id.
            Ops.Cl2Rc_FindFriend.SendRequest(rc, "an", found.Heard);
            Assert.Equal("an", server.Request<Cl2Rc_FindFriend.Request>(EType.Cl2Rc_FindFriend).m_name);
            server.Answer(EType.Cl2Rc_FindFriend, new Cl2Rc_FindFriend.Response { m_arNames = new Dictionary<int, string> { { 8, "ann" } } });
            Assert.Equal("ann", found.Response<Cl2Rc_FindFriend.Response>().m_arNames[8]);

            var user = new Callback();
            Ops.Cl2Rc_GetUserInfo.SendRequest(rc, 8, user.Heard);
            // User info is likewise only read from the handler's response.
            server.Answer(EType.Cl2Rc_GetUserInfo, new Cl2Rc_GetUserInfo.Response { m_id = 8, m_xp = 70, m_online = true });
            Assert.Equal(70, user.Response<Cl2Rc_GetUserInfo.Response>().m_xp);

            // TryAddFriend and AddFriendSuccess each carry the target id; neither is answered, so
            // the friend list is left as it was.
            Ops.Cl2Rc_TryAddFriend.SendRequest(rc, 11);
            Assert.Equal(11, server.Request<Cl2Rc_TryAddFriend.Request>(EType.Cl2Rc_TryAddFriend).m_id);
            Ops.Cl2Rc_AddFriendSuccess.SendRequest(rc, 11);
            Assert.Equal(11, server.Request<Cl2Rc_AddFriendSuccess.Request>(EType.Cl2Rc_AddFriendSuccess).m_id);

            Ops.Cl2Rc_DeleteFriend.SendRequest(rc, 8);
            // A successful delete naming friend 8 removes it, leaving only friend 9 from the
            // login.
            server.Answer(EType.Cl2Rc_DeleteFriend, new Cl2Rc_DeleteFriend.Response { m_success = true, m_friendId = 8 });
            Assert.Equal(new[] { 9 }, rc.Friends.Select(f => f.id));
        }

        [Fact]
        public void FriendRequestAndStateEvents()
        {
            var server = new RcServer();
            var rc = server.Rc;
            Rc2Cl_AddFriendRequest asked = null;
            rc.OnAddFriendRequest = r => asked = r;
            // The add-friend request event is passed whole to OnAddFriendRequest.
            server.Send(new Rc2Cl_AddFriendRequest { m_senderAccId = 12, m_senderName = "cid" });
            Assert.Equal("cid", asked.m_senderName);

            // Friend 9 already in the list takes the new name and online flag; id 13 with m_friend
            // false is not added; id 14 with m_friend true is appended.
            server.Send(new Rc2Cl_ChangeFriendState { m_friendId = 9, m_name = "bobby", m_online = true });
            server.Send(new Rc2Cl_ChangeFriendState { m_friendId = 13, m_name = "stranger", m_friend = false });
            server.Send(new Rc2Cl_ChangeFriendState { m_friendId = 14, m_name = "new", m_friend = true, m_online = true });

            // Friend 8 keeps its login state, 9 is renamed and online, 13 is absent and 14 comes
            // last.
            Assert.Equal(new[] { "8 ann True", "9 bobby True", "14 new True" },
                rc.Friends.Select(f => f.id + " " + f.name + " " + f.online));
        }
    }

    public class RcGroupTests
    {
        [Fact]
        public void GroupRequestsAndTheRequestEvent()
        {
            var server = new RcServer();
            var rc = server.Rc;
            // Invite and accept both carry the member id, and the group action goes out as its
            // byte value.
            Ops.Cl2Rc_TryAddToGroup.SendRequest(rc, 8);
            Assert.Equal(8, server.Request<Cl2Rc_TryAddToGroup.Request>(EType.Cl2Rc_TryAddToGroup).m_id);
            Ops.Cl2Rc_AddToGroupSuccess.SendRequest(rc, 8);
            Assert.Equal(8, server.Request<Cl2Rc_AddToGroupSuccess.Request>(EType.Cl2Rc_AddToGroupSuccess).m_id);
            Ops.Cl2Rc_GroupAction.SendRequest(rc, EGroupAction.eREADY);
            Assert.Equal((byte)EGroupAction.eREADY, server.Request<Cl2Rc_GroupAction.Request>(EType.Cl2Rc_GroupAction).m_action);

            Rc2Cl_GroupRequest asked = null;
            rc.OnGroupRequest = r => asked = r;
            // The group request event is passed whole to OnGroupRequest.
            server.Send(new Rc2Cl_GroupRequest { m_accId = 8, m_name = "ann" });
            Assert.Equal(8, asked.m_accId);
        }

        [Fact]
        public void EachGroupStateCommand()
        {
            var server = new RcServer();
            var rc = server.Rc;
            int heard = 0;
            rc.OnChangeGroupState = d => heard++;

            // Create puts the sender in slot 0 and each add fills the next slot; the group has
            // four slots, with unused ones null.
            server.Send(new Rc2Cl_ChangeGroupState(5, EGroupStateCommand.eCREATE_GROUP, "me"));
            server.Send(new Rc2Cl_ChangeGroupState(8, EGroupStateCommand.eADD_MEMBER, "ann"));
            server.Send(new Rc2Cl_ChangeGroupState(9, EGroupStateCommand.eADD_MEMBER, "bob"));
            // Ready and not-ready change the flag on the member with that id, here account 8 in
            // slot 1.
            server.Send(new Rc2Cl_ChangeGroupState(8, EGroupStateCommand.eREADY, ""));
            Assert.Equal(new[] { "me", "ann", "bob", null }, rc.Group.Members.Select(m => m == null ? null : m.name));
            Assert.True(rc.Group.Members[1].ready);
            server.Send(new Rc2Cl_ChangeGroupState(8, EGroupStateCommand.eNOT_READY, ""));
            Assert.False(rc.Group.Members[1].ready);
            // Removing id 9 leaves slot 2 null instead of shifting later members down.
            server.Send(new Rc2Cl_ChangeGroupState(9, EGroupStateCommand.eREMOVE_MEMBER, ""));
            Assert.Null(rc.Group.Members[2]);
            server.Send(new Rc2Cl_ChangeGroupState(5, EGroupStateCommand.eDELETE_GROUP, ""));
            Assert.Null(rc.Group);
            // With no group, an add changes nothing, yet the handler still fires: eight events
            // give eight calls.
            server.Send(new Rc2Cl_ChangeGroupState(8, EGroupStateCommand.eADD_MEMBER, "ann"));
            Assert.Null(rc.Group);
            Assert.Equal(8, heard);
        }
    }

    public class RcUpgradeTests
    {
        [Fact]
        public void StartEndAndTheUpgradeEvent()
        {
            var server = new RcServer();
            var rc = server.Rc;
            // The single login item, id 100 on vehicle 7 with gun upgrade 2.
            var item = rc.Items[0];

            Ops.Cl2Rc_TryStartUpgrade.SendRequest(rc, EUpgradeType.eCANNON, 7, false);
            Assert.Equal(7, server.Request<Cl2Rc_TryStartUpgrade.Request>(EType.Cl2Rc_TryStartUpgrade).m_vehicleId);
            // A started cannon upgrade to level 3 sets ActiveUpgrade, stores the gun level as -3
            // while it runs, and gold takes the answer's total of 4.
            server.Answer(EType.Cl2Rc_TryStartUpgrade, new Cl2Rc_TryStartUpgrade.Response { m_iErrorCode = 0, m_itemId = 100, m_upgradeType = (byte)EUpgradeType.eCANNON, m_upgradeLevel = 3, m_upgradeTimeSec = 60, m_golds = 4 });
            Assert.Equal(100, rc.ActiveUpgrade.ItemId);
            Assert.Equal(7, rc.ActiveUpgrade.VehicleId);
            Assert.Equal(EUpgradeType.eCANNON, rc.ActiveUpgrade.UpgradeType);
            Assert.Equal(-3, item.upgrade_gun.Value);
            Assert.Equal(4, rc.Golds);

            Ops.Cl2Rc_TryEndUpgrade.SendRequest(rc, EUpgradeType.eCANNON, 100, true);
            // Ending with retCode 0 clears ActiveUpgrade, turns the level into 3 and sets money to
            // 15.
            server.Answer(EType.Cl2Rc_TryEndUpgrade, new Cl2Rc_TryEndUpgrade.Response { m_retCode = 0, m_money = 15 });
            Assert.Null(rc.ActiveUpgrade);
            Assert.Equal(3, item.upgrade_gun.Value);
            Assert.Equal(15, rc.Money);

            Ops.Cl2Rc_TryStartUpgrade.SendRequest(rc, EUpgradeType.eARMOR, 7, false);
            // m_iErrorCode 1 refuses the start: no upgrade becomes active and the armor level
            // stays 0.
            server.Answer(EType.Cl2Rc_TryStartUpgrade, new Cl2Rc_TryStartUpgrade.Response { m_iErrorCode = 1, m_itemId = 100, m_upgradeType = (byte)EUpgradeType.eARMOR, m_upgradeLevel = 1, m_golds = 4 });
            Assert.Null(rc.ActiveUpgrade);
            Assert.Equal(0, item.upgrade_armor.Value);

            Rc2Cl_ChangeItemUpgrade heard = null;
            rc.OnChangeItemUpgrade = d => heard = d;
            // The upgrade event for vehicle 7 overwrites all five levels on that vehicle's item
            // and is handed to OnChangeItemUpgrade.
            server.Send(new Rc2Cl_ChangeItemUpgrade { m_vehicleId = 7, m_upgradeArmor = 1, m_upgradeEngine = 2, m_upgradeGun = 4, m_upgradeTower = 5, m_upgradeTrack = 6 });
            Assert.NotNull(heard);
            Assert.Equal(new[] { 1, 2, 4, 5, 6 }, new[] { item.upgrade_armor.Value, item.upgrade_engine.Value, item.upgrade_gun.Value, item.upgrade_tower.Value, item.upgrade_track.Value });
        }
    }

    public class RcRewardTests
    {
        [Fact]
        public void HaveRewardAndGetReward()
        {
            var server = new RcServer();
            var rc = server.Rc;
            Rc2Cl_HaveReward heard = null;
            rc.OnHaveReward = r => heard = r;
            // A second reward with the same token replaces the first instead of adding one, and
            // the handler receives the stored object.
            server.Send(new Rc2Cl_HaveReward { m_token = "r1", m_gold = 5 });
            server.Send(new Rc2Cl_HaveReward { m_token = "r1", m_gold = 6 });
            Assert.Equal(6, Assert.Single(rc.Rewards).m_gold);
            Assert.Same(heard, rc.Rewards[0]);

            Ops.Cl2Rc_GetReward.SendRequest(rc, "r1");
            Assert.Equal("r1", server.Request<Cl2Rc_GetReward.Request>(EType.Cl2Rc_GetReward).m_token);
            // Claiming the reward sets gold, money and xp to the answer's totals and removes it
            // from Rewards.
            server.Answer(EType.Cl2Rc_GetReward, new Cl2Rc_GetReward.Response { m_success = true, m_gold = 16, m_money = 26, m_xp = 36 });
            Assert.Equal(new[] { 16, 26, 36 }, new[] { rc.Golds, rc.Money, rc.Xp });
            Assert.Empty(rc.Rewards);
        }
    }

    public class RcTopTests
    {
        [Fact]
        public void TopPlayersAndTopClans()
        {
            var server = new RcServer();
            var rc = server.Rc;
            bool updated = false;
            rc.Top5Info.onUpdateData = () => updated = true;
            // Top5Info sends its own top request; the answer fills five entries by position, marks
            // it Inited, fires onUpdateData, names the player's entry from the login, and puts
            // neighbours one place either side of position 10, giving 9 and 11.
            rc.Top5Info.TryUpdateData(rc);
            server.Answer(EType.Cl2Rc_GetTopInfo, new Cl2Rc_GetTopInfo.Response { m_success = true, m_myPos = 10, m_myXp = 30, m_myMinusOneName = "up", m_topName1 = "first", m_topXp1 = 900, m_topName5 = "fifth" });
            Assert.True(updated);
            Assert.True(rc.Top5Info.Inited);
            Assert.Equal("first", rc.Top5Info.Top5[0].name);
            Assert.Equal(900, rc.Top5Info.Top5[0].xp);
            Assert.Equal(5, rc.Top5Info.Top5[4].pos);
            Assert.Equal("me", rc.Top5Info.MyPos.name);
            Assert.Equal(9, rc.Top5Info.RelativeTop.pos);
            Assert.Equal(11, rc.Top5Info.RelativeBottom.pos);

            Ops.Cl2Rc_GetTopClans.SendRequest(rc);
            // Top clans are stored as sent in TopClans.
            server.Answer(EType.Cl2Rc_GetTopClans, new Cl2Rc_GetTopClans.Response { m_clans = new List<Cl2Rc_GetTopClans.CashItem> { new Cl2Rc_GetTopClans.CashItem { m_id = 1, m_name = "c", m_score = 50 } } });
            Assert.Equal(50, Assert.Single(rc.TopClans).m_score);
        }
    }

    public class RcClanTests
    {
        [Fact]
        public void CreateInfoKickInviteAndUpdate()
        {
            var server = new RcServer();
            var rc = server.Rc;
            Ops.Cl2Rc_TryCreateClan.SendRequest(rc, "Clan", "CL");
            Assert.Equal("CL", server.Request<Cl2Rc_TryCreateClan.Request>(EType.Cl2Rc_TryCreateClan).m_shortName);

            // ClanId is set by hand so only info for the player's own clan is kept: the answer for
            // clan 3 is dropped, the one for clan 4 stored.
            rc.ClanId = 4;
            Ops.Cl2Rc_GetClanInfo.SendRequest(rc, 3);
            server.Answer(EType.Cl2Rc_GetClanInfo, new Cl2Rc_GetClanInfo.Response { m_name = "other" });
            Assert.Null(rc.ClanInfo);
            Ops.Cl2Rc_GetClanInfo.SendRequest(rc, 4);
            server.Answer(EType.Cl2Rc_GetClanInfo, new Cl2Rc_GetClanInfo.Response { m_name = "mine", m_leaderId = 5, m_vipClan = true });
            Assert.Equal("mine", rc.ClanInfo.m_name);
            // Leader id 5 equals the login account id, so the player is leader, and a VIP clan
            // makes IsVip true.
            Assert.True(rc.IsClanLeader);
            Assert.True(rc.IsVip);

            Ops.Cl2Rc_InviteToClan.SendRequest(rc, 8);
            Assert.Equal(8, server.Request<Cl2Rc_InviteToClan.Request>(EType.Cl2Rc_InviteToClan).m_playerId);
            // Kicking account 8 leaves the player's clan as it was; kicking account 5, the
            // player's own id, sets ClanId to -1 and clears ClanInfo.
            Ops.Cl2Rc_KickFromClan.SendRequest(rc, 8, 4);
            server.Answer(EType.Cl2Rc_KickFromClan, new Cl2Rc_KickFromClan.Response());
            Assert.Equal(4, rc.ClanId);
            Ops.Cl2Rc_KickFromClan.SendRequest(rc, 5, 4);
            server.Answer(EType.Cl2Rc_KickFromClan, new Cl2Rc_KickFromClan.Response());
            Assert.Equal(-1, rc.ClanId);
            Assert.Null(rc.ClanInfo);

            rc.ClanId = 4;
            // The update event moves the client to clan 6 and makes it request that clan's info at
            // once.
            server.Send(new Rc2Cl_UpdateClanInfo { m_clanId = 6 });
            Assert.Equal(6, rc.ClanId);
            Assert.Equal(6, server.Request<Cl2Rc_GetClanInfo.Request>(EType.Cl2Rc_GetClanInfo).m_clanId);
        }

        [Fact]
        public void AClanUpdateWhileInNoClanDisconnects()
        {
            var server = new RcServer();
            // Login left the clan at -1, so the update event must send nothing and leave the
            // client disconnected once it has run one more Update.
            int sent = server.Peer.SentOperations.Count;
            server.Send(new Rc2Cl_UpdateClanInfo { m_clanId = 6 });
            server.Rc.Update();
            Assert.Equal(-1, server.Rc.ClanId);
            Assert.Equal(sent, server.Peer.SentOperations.Count);
            Assert.Equal(ERcConnectState.DISCONNECT, server.Rc.ConnectState);
        }
    }

    public class RcAccountTests
    {
        [Fact]
        public void ChangeNameSaveLoadAndServerQuestions()
        {
            var server = new RcServer();
            var rc = server.Rc;
            Ops.Cl2Rc_TryChangeName.SendRequest(rc, "newname");
            Assert.Equal("newname", server.Request<Cl2Rc_TryChangeName.Request>(EType.Cl2Rc_TryChangeName).m_name);

            Dictionary<string, string> others = null;
            rc.OnReciveOtherAcc = d => others = d;
            Ops.Cl2Rc_TrySaveLoadAcc.SendRequest(rc, EAccSynchType.GOOGLE_PLAY, "social");
            Assert.Equal("social", server.Request<Cl2Rc_TrySaveLoadAcc.Request>(EType.Cl2Rc_TrySaveLoadAcc).m_account);
            // m_error 0 hands the other accounts dictionary to OnReciveOtherAcc.
            server.Answer(EType.Cl2Rc_TrySaveLoadAcc, new Cl2Rc_TrySaveLoadAcc.Response { m_error = 0, m_otherAccounts = new Dictionary<string, string> { { "1", "old" } } });
            Assert.Equal("old", others["1"]);

            Rc2Cl_QuestionTask asked = null;
            rc.OnServerQuestionTask = t => asked = t;
            // A question task is stored in Tasks and the same object is passed to
            // OnServerQuestionTask.
            server.Send(new Rc2Cl_QuestionTask { m_guid = "q1", m_text = "?" });
            Assert.Equal("q1", Assert.Single(rc.Tasks).m_guid);
            Assert.Same(asked, rc.Tasks[0]);
            Ops.Cl2Rc_ServerQuestionResult.SendRequest(rc, "q1", true);
            Assert.True(server.Request<Cl2Rc_ServerQuestionResult.Request>(EType.Cl2Rc_ServerQuestionResult).m_result);
        }
    }

    public class RcStaticDataTests
    {
        [Fact]
        public void UpdateStaticDbFeedsTheWeaponsAndStartSale()
        {
            var server = new RcServer();
            // Replaces the tables of the global StaticDb.Instance with GameServer.Weapons(), so
            // anything else reading StaticDb in the same run sees them too.
            server.Send(new Rc2Cl_UpdateStaticDb("2", GameServer.Weapons()));

            // A weapon built from id 31 takes its magazine size, bullet id and cooldown from those
            // tables and starts with a full magazine.
            var weapon = new MMO.Client.Unity.Weapon.BaseWeapon(31, null);
            Assert.Equal(6, weapon.MaxBulletsCount);
            Assert.Equal(6, weapon.CurrBulletsCount);
            Assert.Equal(32, weapon.BulletId);
            Assert.Equal(0.5f, weapon.Cooldown);
            Assert.NotNull(MMO.DbProxy.StaticDb.Instance.bullet[32]);
            // An id missing from the update reads as null instead of throwing.
            Assert.Null(MMO.DbProxy.StaticDb.Instance.weapon[99]);

            // A second update with empty tables replaces rather than merges, so weapon 31 is gone.
            server.Send(new Rc2Cl_UpdateStaticDb("3", new StaticData.Data.ReplicateTables()));
            Assert.Null(MMO.DbProxy.StaticDb.Instance.weapon[31]);

            string sale = null;
            server.Rc.OnStartSales = (token, vehicleId) => sale = token + " " + vehicleId;
            // The sale event is handed to OnStartSales and also kept in SalesInfo.
            server.Send(new Rc2Cl_StartSale { m_saleToken = "sale", m_vehicleId = 3 });
            Assert.Equal("sale 3", sale);
            Assert.Equal("sale", server.Rc.SalesInfo.token);
            Assert.Equal(3, server.Rc.SalesInfo.vehicleId);
        }
    }
}

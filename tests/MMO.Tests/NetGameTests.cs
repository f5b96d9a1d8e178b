/*
 * Drives the client NetGame through GameServer. It covers connection states, entering the world,
 * the events that create, update and remove items, the operations player actions send, and weapon
 * timing and reloading. A test pushes server events with Send, reads what the client sent through
 * Request or Sent, and answers pending operations with Answer. It then checks client state and the
 * strings GameServer stored in Heard. Weapon 31 comes from GameServer.Weapons, with 6 bullets, a
 * 0.5 s cooldown and a 2 s reload. Time.time is set by hand wherever cooldown or reload matters.
 */
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using MMO.Client.Unity;
using MMO.Client.Unity.GameStates;
using MMO.Client.Unity.Items;
using MMO.Client.Unity.Weapon;
using MMO.Common;
using MMO.Common.NetData;
using MMO.Common.Operations;
using UnityEngine;
using Xunit;
using Ops = MMO.Client.Unity.Operations;

namespace MMO.Tests
{
    public class NetGameConnectionTests
    {
        [Fact]
        public void WaitingConnectedAndDisconnected()
        {
            // A NetGame never given a peer through Init stays Disconnected.
            var game = new NetGame(new GameServer(false), new NetSettings());
            Assert.Equal(GameState.Disconnected, game.State);

            var server = new GameServer(false);
            Assert.Equal(GameState.Connected, server.Game.State);
            Assert.Equal(new[] { "connect" }, server.Heard);
            // Once connected, RequestOperation accepts an operation.
            Assert.True(server.Game.RequestOperation(EType.Cl2Sv_TrySpawn, new Ops.Cl2Sv_TrySpawn.Handler(server.Game), null));

            // Rc2Cl_JoinGame cannot be read in this state. The listener hears a read error, then
            // an unexpected-event error naming the Connected state.
            server.Send(new Rc2Cl_JoinGame());
            Assert.StartsWith("error NET: Invalid reading event data! Event:Rc2Cl_JoinGame", server.Heard[1]);
            Assert.StartsWith("error Unexpected event! State:Connected", server.Heard[2]);

            // After a server disconnect the state drops to Disconnected and the listener hears the
            // status code. From then on the operation manager refuses new requests.
            server.Peer.Enqueue(StatusCode.DisconnectByServer);
            server.Game.OnUpdate();
            Assert.Equal(GameState.Disconnected, server.Game.State);
            Assert.Equal("disconnect DisconnectByServer", server.Heard.Last());
            Assert.False(server.Game.OpManager.RequestOperation(EType.Cl2Sv_TrySpawn, new Ops.Cl2Sv_TrySpawn.Handler(server.Game), null));
        }

        [Fact]
        public void AResponseWhileWaitingForConnectIsUnexpected()
        {
            // This GameServer serves only as a listener; its Heard list collects the callbacks of
            // the second game built here.
            var listener = new GameServer(false);
            var game = new NetGame(listener, new NetSettings { ServerAddress = "localhost" });
            var peer = new Peer(game, ConnectionProtocol.Udp, false);
            // Init returns true and leaves the game in WaitForConnect. An operation response
            // arriving before any connect status is logged as an error.
            Assert.True(game.Init(peer));
            Assert.Equal(GameState.WaitForConnect, game.State);
            peer.Enqueue(new OperationResponse { OperationCode = 3, Parameters = new Dictionary<byte, object>() });
            game.OnUpdate();
            Assert.StartsWith("error Unexpected OperationResponse! State:WaitForConnect", listener.Heard.Last());
        }
    }

    public class NetGameEnterWorldTests
    {
        [Fact]
        public void EnteringTheWorldSpawnsTheLocalAvatar()
        {
            // A domination point of team 1 is placed in the scene before it starts. The avatar is
            // also on team 1, and the friend marker is expected shown and the enemy marker hidden.
            MMO.Server.World.Objects.DominationPoint point = null;
            var server = new GameServer(true, scene =>
            {
                point = GameServer.Child<MMO.Server.World.Objects.DominationPoint>(scene, 3);
                point.m_initPoint = new GameObject().transform;
                point.m_frendPoint = new GameObject().transform;
                point.m_enamyPoint = new GameObject().transform;
                point.m_captureState = new GameObject().transform;
                point.teamId = 1;
            });
            var game = server.Game;
            // The first operation sent is EnterToWorld with account 5. The pattern match yields 0
            // if From returned some other type.
            Assert.Equal(5, new EnterToWorld.Request().From(server.Peer.SentOperations[0].Parameters) is EnterToWorld.Request r ? r.m_iAccountId : 0);
            Assert.Equal("w", game.WorldData.Name);
            Assert.Equal(20f, game.WorldData.TileDimensions[0]);
            Assert.Equal(1, game.Avatar.Id);
            Assert.True(game.Avatar.IsMine);
            Assert.True(game.Avatar.IsVisible);
            Assert.Equal(2f, game.Avatar.Position.x);
            // Entering makes the client ask for the avatar's properties by item id 1. The
            // ItemProperties GameServer sent supply hp 400 and team 1.
            Assert.Equal(1, server.Request<GetProperties.Request>(EType.GetProperties).m_itemId);
            Assert.Equal(400, game.Avatar.Property["hp"]);
            Assert.Equal(1, game.Avatar.Team);
            // The scene object is reported before the connection because the constructor starts
            // the scene first. The avatar is then added and spawned at x 2.
            Assert.Equal(new[] { "scene object 3", "connect", "added Avatar 1", "spawn 1 2" }, server.Heard);
            Assert.True(point.m_frendPoint.gameObject.activeSelf);
            Assert.False(point.m_enamyPoint.gameObject.activeSelf);
        }
    }

    public class NetGameItemEventTests
    {
        /// <summary>
        /// Every subscription built here uses second argument 0, position (1, 2, 3) and rotation
        /// 90. Revision, owner and replication snapshot vary per call.
        /// </summary>
        private static ItemSubscribed Subscribed(int id, EItemType type, int revision = 0, ItemReplicationSnapshot replication = null, int owner = 0)
        {
            return new ItemSubscribed(id, 0, (byte)type, new float[] { 1, 2, 3 }, 90, revision, owner, replication ?? new ItemReplicationSnapshot());
        }

        [Fact]
        public void SubscribedItemsAreMadeOrUpdated()
        {
            var server = new GameServer();
            var game = server.Game;
            // A new foreign avatar starts invisible, and the client asks for its properties.
            server.Send(Subscribed(7, EItemType.Avatar, 4));
            var foreign = Assert.IsType<ForeignItem>(game.Items[EItemType.Avatar][7]);
            Assert.False(foreign.IsMine);
            Assert.False(foreign.IsVisible);
            Assert.Equal(3f, foreign.Position.z);
            Assert.Equal(7, server.Request<GetProperties.Request>(EType.GetProperties).m_itemId);

            // The snapshot names item 7 as target, which resolves to the foreign avatar already
            // held, and slot 2.
            server.Send(Subscribed(8, EItemType.Bullet, 0, new ItemReplicationSnapshot { m_id = 32, m_casterId = 7, m_weaponId = 31, m_slotId = 2, m_targetId = 7 }));
            var bullet = Assert.IsType<Bullet>(game.Items[EItemType.Bullet][8]);
            Assert.Same(foreign, bullet.Target);
            Assert.Equal(2, bullet.SlotId);
            // A weapon item finds its record for weapon 31 in the tables GameServer loaded.
            server.Send(Subscribed(9, EItemType.Weapon, 0, new ItemReplicationSnapshot { m_weaponId = 31 }));
            Assert.Equal(31, Assert.IsType<MMO.Client.Unity.Items.Weapon>(game.Items[EItemType.Weapon][9]).DbRecord.id.Value);

            var heard = new List<bool>();
            foreign.VisibilityChanged = (i, v) => heard.Add(v);
            // Properties at the subscribed revision 4 make item 7 visible, firing
            // VisibilityChanged once with true.
            server.Send(new ItemProperties((byte)EItemType.Avatar, 7, 4, new ItemCustomProperties()));
            Assert.Equal(new[] { true }, heard);
            // Resubscribing with revision 9, above the 4 held, moves and turns the item and sends
            // exactly one more operation.
            int sent = server.Peer.SentOperations.Count;
            server.Send(new ItemSubscribed(7, 2, (byte)EItemType.Avatar, new float[] { 5, 5, 5 }, 10, 9, 0, new ItemReplicationSnapshot()));
            Assert.Equal(5f, foreign.Position.x);
            Assert.Equal(10f, foreign.Rotation);
            Assert.Equal(sent + 1, server.Peer.SentOperations.Count);
            // A subscribe that carries the revision a change brought is visible at once, unasked.
            var change = new ItemCustomProperties();
            change.SetInt("hp", 1);
            server.Send(new ItemPropertiesChanged((byte)EItemType.Avatar, 7, 6, change));
            server.Send(new ItemSubscribed(7, 3, (byte)EItemType.Avatar, new float[] { 5, 5, 5 }, 10, 6, 0, new ItemReplicationSnapshot()));
            Assert.Equal(sent + 1, server.Peer.SentOperations.Count);
            // Item 7 was subscribed again with second arguments 2 and 3. After unsubscribing with
            // 0 it stays visible, and no visibility event fires.
            server.Send(new ItemUnsubscribed(0, 7, (byte)EItemType.Avatar));
            Assert.True(foreign.IsVisible);
            Assert.Equal(new[] { true }, heard);
            // An owner of 1 makes the item the player's own; owner 0 above did not.
            server.Send(Subscribed(10, EItemType.Avatar, 0, null, 1));
            Assert.True(game.Items[EItemType.Avatar][10].IsMine);
        }

        [Fact]
        public void UnsubscribedAndDestroyedItemsAreRemovedAndTheListenerTold()
        {
            var server = new GameServer();
            server.Send(Subscribed(7, EItemType.Avatar));
            server.Send(Subscribed(8, EItemType.Avatar));
            var seven = server.Game.Items[EItemType.Avatar][7];
            bool? visibility = null;
            Item destroyed = null;
            // Item 7 is made visible first, so that removing it shows up as a change to false.
            seven.VisibilityChanged = (i, v) => visibility = v;
            seven.OnDestroy = i => destroyed = i;
            seven.MakeVisibleToSubscribedInterestAreas();
            Assert.True(visibility);

            // Unsubscribing hides item 7, runs OnDestroy, marks it destroyed and drops it from the
            // lookup. ItemDestroyed removes item 8 the same way, the listener hears both removals,
            // and the local avatar 1 stays.
            server.Send(new ItemUnsubscribed(0, 7, (byte)EItemType.Avatar));
            Assert.False(visibility);
            Assert.Same(seven, destroyed);
            Assert.True(seven.IsDestroyed);
            Assert.False(server.Game.TryGetItem(EItemType.Avatar, 7, out seven));
            server.Send(new ItemDestroyed(8, (byte)EItemType.Avatar));
            Assert.Equal(new[] { "removed Avatar 7", "removed Avatar 8" }, server.Heard.Where(h => h.StartsWith("removed")));
            Assert.True(server.Game.TryGetItem(EItemType.Avatar, 1, out seven));
        }

        [Fact]
        public void InterestAreasAreKeptOnce()
        {
            var server = new GameServer();
            Item item = server.Game.Avatar;
            var heard = new List<bool>();
            item.VisibilityChanged = (i, v) => heard.Add(v);
            Assert.True(item.AddSubscribedInterestArea(0));
            // The avatar is already in visible area 0 after entering, so adding 0 returns false.
            // Each add or remove returns whether its set changed.
            Assert.False(item.AddVisibleInterestArea(0));
            Assert.True(item.AddVisibleInterestArea(4));
            Assert.True(item.RemoveVisibleInterestArea(0));
            Assert.True(item.RemoveVisibleInterestArea(4));
            Assert.False(item.RemoveVisibleInterestArea(4));
            // Only losing the last visible area fires VisibilityChanged. Adding area 4 while
            // visible fired nothing, so heard holds a single false.
            Assert.False(item.IsVisible);
            // Subscribed areas form their own set and follow the same rule.
            Assert.False(item.AddSubscribedInterestArea(0));
            Assert.True(item.RemoveSubscribedInterestArea(0));
            Assert.False(item.RemoveSubscribedInterestArea(0));
            Assert.Equal(new[] { false }, heard);
        }

        [Fact]
        public void MovesLooksStatesTeleportsAndProperties()
        {
            var server = new GameServer();
            server.Send(Subscribed(7, EItemType.Avatar));
            var item = (AvatarItem)server.Game.Items[EItemType.Avatar][7];
            var heard = new List<string>();
            item.Moved = (i, m) => heard.Add("moved");
            item.LookingTo = (i, p) => heard.Add("look " + p.y);
            item.StateChanged = (n, o) => heard.Add("state " + n + " " + o);
            item.Teleported = i => heard.Add("teleport");
            item.PropertyChanged += (i, n, v) => heard.Add("property " + n);
            item.OnShowEmoji = e => heard.Add("emoji " + e);
            item.onJump = () => heard.Add("jump");
            item.onChangeActiveWeapon = w => heard.Add("active " + w);
            server.Game.Avatar.onItemSynchPos = p => heard.Add("synch " + p.m_x);

            // Moving to (4, 0, 6) at 45 keeps the values it replaces: previous z 3 from the
            // subscription, previous rotation 90.
            server.Send(new ItemMoved((byte)EItemType.Avatar, 7, 0.5f, new MMO.Common.Mathv.Vec3(4, 0, 6), 45));
            Assert.Equal(6f, item.Position.z);
            Assert.Equal(3f, item.PreviousPosition.z);
            Assert.Equal(45f, item.Rotation);
            Assert.Equal(90f, item.PreviousRotation);
            server.Send(new ItemLookToPoint((byte)EItemType.Avatar, 7, 0, 8, 0));
            server.Send(new ItemChangeState(7, (byte)EItemType.Avatar, (int)EItemStates.Death, (int)EItemStates.Idle));
            Assert.Equal(EItemStates.Death, item.State);
            server.Send(new ItemTeleport((byte)EItemType.Avatar, 7, 9, 9, 9, 0));
            Assert.Equal(9f, item.Position.x);
            var props = new ItemCustomProperties();
            // "$weapon_2" fills weapon slot 2 and "$wpn_atv" sets the active weapon, both to 31.
            // The revision becomes 3.
            props.SetInt("$weapon_2", 31);
            props.SetInt("$wpn_atv", 31);
            server.Send(new ItemProperties((byte)EItemType.Avatar, 7, 3, props));
            Assert.Equal(31, item.Weapons[2].Id);
            Assert.Equal(31, item.ActiveWeaponId);
            Assert.Equal(3, item.PropertyRevision);
            var change = new ItemCustomProperties();
            // A value of -1 empties slot 2, and "kills" feeds KillsStats. The revision moves to 4.
            change.SetInt("$weapon_2", -1);
            change.SetInt("kills", 4);
            server.Send(new ItemPropertiesChanged((byte)EItemType.Avatar, 7, 4, change));
            Assert.Null(item.Weapons[2]);
            Assert.Equal(4, item.KillsStats);
            server.Send(new Sv2Cl_ShowEmoji(7, ":)"));
            server.Send(new ItemJump((byte)EItemType.Avatar, 7));
            // ItemSynchPos goes to the local avatar, whose callback receives the first argument,
            // 3, as m_x.
            server.Send(new ItemSynchPos(3, 0, 0, 0));

            Assert.Equal(new[] { "moved", "look 8", "state Death Idle", "teleport", "active 31", "emoji :)", "jump", "synch 3" },
                heard.Where(h => !h.StartsWith("property")));
            // The property callbacks are compared after sorting, so only the set of names is
            // checked, not their order.
            Assert.Equal(new[] { "property $weapon_2", "property kills" }, heard.Where(h => h.StartsWith("property")).OrderBy(h => h));

            // The local avatar ignores a change older than the one it holds.
            var hp = new ItemCustomProperties();
            hp.SetInt("hp", 500);
            server.Send(new ItemPropertiesChanged((byte)EItemType.Avatar, 1, 5, hp));
            // The same object is set to 999 and sent with revision 4, below the 5 just applied, so
            // hp stays 500.
            hp.SetInt("hp", 999);
            server.Send(new ItemPropertiesChanged((byte)EItemType.Avatar, 1, 4, hp));
            Assert.Equal(500, server.Game.Avatar.Property["hp"]);
        }

        [Fact]
        public void WeaponsDamageResultsAndGameEnd()
        {
            // rc.Rc holds the balances that player results and game end change below.
            var rc = new RcServer();
            var server = new GameServer(true, scene => scene.m_rules = GameServer.Child<MMO.Client.Unity.World.Rules.CTF>(scene, 1));
            var avatar = server.Game.Avatar;
            int changed = 0;
            avatar.onChangeWeapon = () => changed++;
            // Avatar 1, slot 3, weapon 31 with 2 loaded and 9 stored bullets. A weapon of -1 later
            // empties the slot, and each of the two changes fires onChangeWeapon.
            server.Send(new ItemChangeWeaponInSlot(1, 0, 3, 31, 2, 9));
            Assert.Equal(2, avatar.Weapons[3].CurrBulletsCount);
            Assert.Equal(9, avatar.Weapons[3].StorageBulletsCount);
            server.Send(new ItemWeaponChangeState(1, 3, (byte)EWeaponState.RELOAD));
            Assert.Equal(EWeaponState.RELOAD, avatar.Weapons[3].State);
            server.Send(new ItemChangeWeaponInSlot(1, 0, 3, -1, 0, 0));
            Assert.Null(avatar.Weapons[3]);
            Assert.Equal(2, changed);

            // Caster -1 matches no item and reaches the listener as a null caster.
            server.Send(new Sv2Cl_DamageInfo(1, 4));
            server.Send(new Sv2Cl_DamageInfo(-1, 0));
            // Afterwards the balances read 12 golds, 23 money and 34 xp, and the listener hears
            // m_addMoney 3.
            server.Send(new PlayerGameResult(1, 2, 3, 4, 1));
            Assert.Equal(new[] { 12, 23, 34 }, new[] { rc.Rc.Golds, rc.Rc.Money, rc.Rc.Xp });

            // Only player 1's entries reach this account: golds 12 + 5 = 17 and xp 34 + 6 = 40,
            // while the entry for 99 adds nothing. The player list holds just the local avatar,
            // with its name, kills, deaths, golds, xp and team.
            var end = new GameEnd { m_iWinnerTeamId = 1 };
            end.m_arAddGolds = new Dictionary<int, int> { { 1, 5 }, { 99, 5 } };
            end.m_arKills = new Dictionary<int, int> { { 1, 2 } };
            end.m_arDeath = new Dictionary<int, int> { { 1, 3 } };
            end.m_arXp = new Dictionary<int, int> { { 1, 6 } };
            server.Send(end);
            Assert.Equal(17, rc.Rc.Golds);
            Assert.Equal(40, rc.Rc.Xp);
            var player = Assert.Single(server.Players);
            Assert.Equal("me", player.Name);
            Assert.Equal(new[] { 2, 3, 5, 6, 1 }, new[] { player.Kills, player.Deads, player.Golds, player.Xp, player.Team });
            // Skip(4) passes the setup entries (scene object, connect, added and spawn), leaving
            // this test's events in order.
            Assert.Equal(new[] { "damage 1 4", "damage -1 0", "result 3", "game end 1" }, server.Heard.Skip(4));
        }
    }

    public class PlayerActionTests
    {
        [Fact]
        public void ActionsSendTheirRequests()
        {
            var server = new GameServer();
            var game = server.Game;
            var me = game.Avatar;

            // 0.5 is sent as 63, one less in size than the -64 that -0.5 packs to.
            Assert.True(me.RequestMove(0.5f, 1.5f, new Vector3(1, 2, 3)));
            var move = server.Request<Move.Request>(EType.Move);
            Assert.Equal(63, move.m_movePower);
            Assert.Equal(3f, move.m_pos.z);
            me.RequestLookToPoint(new Vector3(0, 0, 7));
            Assert.Equal(7f, server.Request<LookToPoint.Request>(EType.LookToPoint).m_fTargetPosZ);
            Assert.True(me.RequestJump());
            Assert.Equal((byte)EType.Cl2Sv_Jump, server.Sent.OperationCode);
            // After the position comes the bullet item id 8, which the request carries.
            me.TryCreateExplosion(new Vector3(4, 0, 0), 8, 7, 31);
            Assert.Equal(8, server.Request<CreateExplosion.Request>(EType.CreateExplosion).m_bulletItemId);
            var picked = new Callback();
            Ops.TryPickUp.SendRequest(game, me, me, 2, picked.Heard);
            Assert.Equal((ushort)2, server.Request<TryPickUp.Request>(EType.TryPickUp).m_weaponSlotId);
            // A refused pickup reaches the callback as FAULED.
            server.Answer(EType.TryPickUp, new TryPickUp.Response { m_bSuccess = false });
            Assert.Equal(EOpRet.FAULED, picked.Result);
            Ops.Cl2Sv_CheatsDetected.SendRequest(game, 1, ECheatType.POSITION, new Vector3(5, 0, 0));
            Assert.Equal(5f, server.Request<Cl2Sv_CheatsDetected.Request>(EType.Cl2Sv_CheatsDetected).m_fPosX);
            // m_x carries the x of the second vector, 2.
            Ops.Cl2Sv_AiRequest.SendRequest(game, 1, (Cl2Sv_AiRequest.EAiReqType)0, new Vector3(1, 0, 0), new Vector3(2, 0, 0));
            Assert.Equal(2f, server.Request<Cl2Sv_AiRequest.Request>(EType.Cl2Sv_AiRequest).m_x);
            Ops.Cl2Sv_EquipWeapon.SendRequest(game, 31, 2);
            Assert.Equal(2, server.Request<Cl2Sv_EquipWeapon.Request>(EType.Cl2Sv_EquipWeapon).m_slotId);
            Ops.Cl2Sv_ChangeWeaponState.SendRequest(game, 31, 2, EWeaponState.RELOAD);
            Assert.Equal((byte)EWeaponState.RELOAD, server.Request<Cl2Sv_ChangeWeaponState.Request>(EType.Cl2Sv_ChangeWeaponState).m_state);
            // Colors travel as vectors: green's second component, 1, arrives as
            // m_secondaryColor.y.
            Ops.Cl2Sv_TryChangeVehicle.SendRequest(game, 4, Color.white, Color.green);
            Assert.Equal(1f, server.Request<Cl2Sv_TryChangeVehicle.Request>(EType.Cl2Sv_TryChangeVehicle).m_secondaryColor.y);
            var spawned = new Callback();
            Ops.Cl2Sv_TrySpawn.SendRequest(game, spawned.Heard);
            server.Answer(EType.Cl2Sv_TrySpawn, new Cl2Sv_TrySpawn.Response());
            Assert.Equal(EOpRet.SUCCESS, spawned.Result);
            Ops.Cl2Sv_SendEmojiMessage.SendRequest(game, ":)");
            Assert.Equal(":)", server.Request<Cl2Sv_SendEmojiMessage.Request>(EType.Cl2Sv_SendEmojiMessage).m_emoji);
            Ops.Cl2Sv_ChangeActiveWeapon.SendRequest(game, 31);
            Assert.Equal(31, server.Request<Cl2Sv_ChangeActiveWeapon.Request>(EType.Cl2Sv_ChangeActiveWeapon).m_weaponId);
            Ops.Cl2Sv_SendGameRulesEvent.SendRequest(game, 2, new Dictionary<string, string> { { "a", "b" } });
            Assert.Equal("b", server.Request<Cl2Sv_SendGameRulesEvent.Request>(EType.Cl2Sv_SendGameRulesEvent).m_params["a"]);
            // GetProperties sends the avatar's current revision, 1, set by the properties
            // GameServer sent on entering.
            me.GetProperties();
            Assert.Equal(1, server.Request<GetProperties.Request>(EType.GetProperties).m_revision);
        }

        [Fact]
        public void AttackGoesThroughTheWeaponAndItsAnswerSetsTheBullets()
        {
            var server = new GameServer();
            var me = server.Game.Avatar;
            // Slot 0 gets weapon 31 with 2 loaded and 4 stored bullets.
            server.Send(new ItemChangeWeaponInSlot(1, 0, 0, 31, 2, 4));
            var weapon = me.Weapons[0];
            int successes = 0;
            weapon.onAttackSuccess = () => successes++;
            Time.time = 100;

            // The request carries weapon id 31 and the z of the second vector. A second attack at
            // the same Time.time is refused.
            Assert.True(me.TryAttack(0, new Vector3(1, 0, 0), new Vector3(0, 0, 1)));
            var attack = server.Request<TryAttack.Request>(EType.TryAttack);
            Assert.Equal((ushort)31, attack.m_iWeaponId);
            Assert.Equal(1f, attack.m_fSpawnDirZ);
            Assert.False(me.TryAttack(0, new Vector3(), new Vector3()));
            // A successful answer sets both counts from the response and fires onAttackSuccess
            // once.
            server.Answer(EType.TryAttack, new TryAttack.Response { m_bSuccess = true, m_bulletsCount = 1, m_storateBulletsCount = 3 });
            Assert.Equal(1, weapon.CurrBulletsCount);
            Assert.Equal(3, weapon.StorageBulletsCount);
            Assert.Equal(1, successes);

            // One second later the 0.5 s cooldown has passed and the weapon attacks again. The
            // failed answer leaves the count at 1 and fires nothing.
            Time.time = 101;
            Assert.True(weapon.TryAttack(new Vector3(), new Vector3(), 0));
            server.Answer(EType.TryAttack, new TryAttack.Response { m_bSuccess = false, m_bulletsCount = 0 });
            Assert.Equal(1, weapon.CurrBulletsCount);
            Assert.Equal(1, successes);
        }
    }

    public class BaseWeaponTests
    {
        [Fact]
        public void RefusesWithinTheCooldownWithoutBulletsAndWhileReloading()
        {
            GameServer.LoadWeapons();
            Time.time = 200;
            // One loaded bullet and none stored. After the attack at 200 the weapon refuses within
            // the cooldown, and at 201 it can attack again.
            var weapon = new BaseWeapon(31, null, 1, 0);
            Assert.True(weapon.IsCanAttack());
            Assert.True(weapon.TryAttack(new Vector3(), new Vector3(), 0, false));
            Assert.False(weapon.IsCanAttack());
            Assert.False(weapon.TryAttack(new Vector3(), new Vector3(), 0, false));
            Time.time = 201;
            Assert.True(weapon.IsCanAttack());

            // With no loaded bullets the weapon refuses at once.
            var empty = new BaseWeapon(31, null, 0, 0);
            Assert.False(empty.IsCanAttack());
            Assert.False(empty.TryAttack(new Vector3(), new Vector3(), 0, false));

            // A reload started at 300 blocks attacks at 301, inside the 2 s reload time, and
            // allows them again at 302.
            var server = new GameServer();
            server.Send(new ItemChangeWeaponInSlot(1, 0, 0, 31, 6, 0));
            var reloading = server.Game.Avatar.Weapons[0];
            Time.time = 300;
            reloading.ChangeState(EWeaponState.RELOAD);
            Time.time = 301;
            Assert.False(reloading.TryAttack(new Vector3(), new Vector3(), 0, false));
            Time.time = 302;
            Assert.True(reloading.TryAttack(new Vector3(), new Vector3(), 0, false));
        }

        /// <summary>
        /// Reload tops up to weapon 31's 6 bullets from storage. 2 loaded with 10 stored takes 4,
        /// leaving 6 and 6; with 5 stored it leaves 6 and 1. 1 loaded with 3 stored can take only
        /// 3, leaving 4 and 0.
        /// </summary>
        [Theory]
        [InlineData(2, 10, 6, 6)]
        [InlineData(2, 5, 6, 1)]
        [InlineData(1, 3, 4, 0)]
        public void ReloadTakesFromTheStorage(int armed, int storage, int afterArmed, int afterStorage)
        {
            GameServer.LoadWeapons();
            var weapon = new BaseWeapon(31, null, armed, storage);
            EWeaponState? old = null;
            // onChangeState receives the state being left, so after RELOAD and then IDLE its last
            // value is RELOAD.
            weapon.onChangeState = s => old = s;
            weapon.ChangeState(EWeaponState.RELOAD);
            weapon.ChangeState(EWeaponState.IDLE);
            Assert.Equal(EWeaponState.RELOAD, old);
            Assert.Equal(afterArmed, weapon.CurrBulletsCount);
            Assert.Equal(afterStorage, weapon.StorageBulletsCount);
        }
    }
}

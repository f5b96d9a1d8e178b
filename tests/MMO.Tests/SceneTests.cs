/*
 * These xunit facts check the client's scene objects, object pool, network settings and
 * game-server connection. Most scene facts build a GameServer whose callback gets the scene, so
 * objects can be created as children with chosen ids before the constructor returns. They then
 * push replication, event, interactor and game-end messages through server.Send and check the
 * resulting fields, active states, pool counts and recorded entries. Time.time is assigned
 * directly, so timed releases and expiring effects are checked without waiting. The pool and
 * connection facts drive ObjectsPool and ConnectGameServerTest directly and use reflection to
 * reach private members.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using MMO.Client.Unity;
using MMO.Client.Unity.Utils;
using MMO.Client.Unity.World.Objects;
using MMO.Client.Unity.World.Rules;
using MMO.Common;
using MMO.Common.NetData;
using MMO.Common.Operations;
using MMO.Server.World.Objects;
using UnityEngine;
using Xunit;

namespace MMO.Tests
{
    /// <summary>
    /// Each fact builds its own GameServer and pool, so no state is carried between facts.
    /// </summary>
    public class SceneTests
    {
        /// <summary>
        /// Gives a new named GameObject an ObjectInPool component so it can serve as an effect
        /// prefab. The pool facts below show that pooled copies are grouped under the prefab's
        /// name.
        /// </summary>
        private static ObjectInPool Prefab(string name)
        {
            return new GameObject(name).AddComponent<ObjectInPool>();
        }

        /// <summary>
        /// Builds a property set with one entry through FromHashtable. The facts pass it as the
        /// changed properties of a replication message, with an empty set as the second argument.
        /// </summary>
        private static ItemCustomProperties Props(string name, object value)
        {
            var props = new ItemCustomProperties();
            props.FromHashtable(new System.Collections.Hashtable { { name, value } });
            return props;
        }

        [Fact]
        public void ReplicationSetsFieldsAndEnabled()
        {
            Destroyable box = null;
            // The callback must run before the constructor returns, because box is used on the
            // next line.
            var server = new GameServer(false, scene => box = GameServer.Child<Destroyable>(scene, 4));
            var frames = new[] { new GameObject().transform, new GameObject().transform, new GameObject().transform };
            box.m_hpFrames = frames;
            box.m_eDamageAnimMode = EDamageAnimMode.FRAMES;
            box.m_damageEffect = Prefab("hit").transform;
            var pool = new ObjectsPool(new GameObject("pool").transform);
            server.Game.PoolObjectsFactory = pool;

            // With three hp frames and hp 1, only the middle frame is expected to be active. This
            // first hp value takes no effect from the pool.
            server.Send(new SceneObjectReplication(4, Props("hp", 1), new ItemCustomProperties()));
            Assert.Equal(1, box.hp);
            Assert.Equal(new[] { false, true, false }, frames.Select(f => f.gameObject.activeSelf));
            Assert.Equal(0, pool.ObjectsUsed);

            // Time moves ten seconds forward before the next changes. After isDead and a new hp of
            // 2, exactly one pooled effect is expected to be in use.
            Time.time += 10;
            server.Send(new SceneObjectReplication(4, Props("isDead", true), new ItemCustomProperties()));
            Assert.True(box.isDead);
            server.Send(new SceneObjectReplication(4, Props("hp", 2), new ItemCustomProperties()));
            Assert.Equal(1, pool.ObjectsUsed);
            server.Send(new SceneObjectReplication(4, Props("$enabled", false), new ItemCustomProperties()));
            Assert.False(box.Enabled);
            Assert.False(box.gameObject.activeSelf);
            // Id 99 is not in the scene, so the message changes nothing and hp stays at 2.
            server.Send(new SceneObjectReplication(99, Props("hp", 5), new ItemCustomProperties()));
            Assert.Equal(2, box.hp);
        }

        [Fact]
        public void SceneObjectEventsSpawnTheirEffects()
        {
            Destroyable box = null;
            AirDropSpawn drop = null;
            BigRoket rocket = null;
            var server = new GameServer(false, scene =>
            {
                box = GameServer.Child<Destroyable>(scene, 4);
                drop = GameServer.Child<AirDropSpawn>(scene, 5);
                rocket = GameServer.Child<BigRoket>(scene, 6);
            });
            var pool = new ObjectsPool(new GameObject("pool").transform);
            server.Game.PoolObjectsFactory = pool;
            box.m_destroyEffect = Prefab("boom").transform;
            box.m_replaceObject = new GameObject("ruin").transform;
            drop.m_dropViewPref = new GameObject("plane").AddComponent<Animator>();
            rocket.targetObject = box;
            rocket.explosionEffect = new GameObject("blast").transform;
            Time.time = 500;

            // Event 0 on the box disables it and takes one object from the pool. Five seconds
            // later the count is back to 0 with no update call, so the pooled object's use state
            // is worked out from the current time when it is read.
            server.Send(new SceneObjectEvent(4, 0, new ItemCustomProperties()));
            Assert.False(box.Enabled);
            Assert.Equal(1, pool.ObjectsUsed);
            Time.time = 505;
            Assert.Equal(0, pool.ObjectsUsed);

            // The drop event places one clone of m_dropViewPref under the drop's own transform.
            // Unity's "(Clone)" naming is what the name check relies on.
            server.Send(new SceneObjectEvent(5, 0, new ItemCustomProperties()));
            Assert.Equal(1, drop.transform.childCount);
            Assert.Equal("plane(Clone)", drop.transform.GetChild(0).name);

            // The rocket starts at height 10, and $enabled switches its GameObject off and on
            // again. After the target moves to x = 8 and one Update runs at time 510, the rocket's
            // x is expected to be 4, checked to three decimal places.
            rocket.transform.position = new Vector3(0, 10, 0);
            rocket.OnStart();
            rocket.SetProperty("$enabled", false);
            Assert.False(rocket.gameObject.activeSelf);
            rocket.SetProperty("$enabled", true);
            Assert.True(rocket.gameObject.activeSelf);
            Time.time = 510;
            box.transform.position = new Vector3(8, 0, 0);
            rocket.Update();
            Assert.Equal(4f, rocket.transform.position.x, 3);
        }

        [Fact]
        public void InteractorsReachTheirItems()
        {
            var server = new GameServer();
            var heard = new List<string>();
            server.Game.Avatar.AddInteractor = (i, interactor, instance) => heard.Add("add " + interactor + " " + instance);
            server.Game.Avatar.RemoveInteractor = (i, instance) => heard.Add("remove " + instance);
            // Only the first create for instance 30 is heard. Repeating a create for the same
            // instance adds nothing, and destroying the unknown instance 31 records nothing.
            server.Send(new CreateInteractor(3, 30, new List<int> { 1, 99 }));
            server.Send(new CreateInteractor(3, 30, new List<int> { 1 }));
            server.Send(new DestroyInteractor(30));
            server.Send(new DestroyInteractor(31));
            Assert.Equal(new[] { "add 3 30", "remove 30" }, heard);
        }

        [Fact]
        public void RulesEventsPropertiesAndGameEnd()
        {
            CTF ctf = null;
            Domination domination = null;
            var rc = new RcServer();
            var server = new GameServer(true, scene =>
            {
                ctf = GameServer.Child<CTF>(scene, 1);
                domination = GameServer.Child<Domination>(scene, 2);
                scene.m_rules = domination;
            });
            var kill = new ItemCustomProperties();
            kill.SetString("killer", "me");
            kill.SetString("target", "you");
            // The kill properties name the killer and the target. The same set is reused as the
            // payload of every event sent here.
            server.Send(new SceneObjectEvent(1, (int)MMO.Common.World.Rules.CTF.EEvents.ON_KILL, kill));
            server.Send(new SceneObjectEvent(1, (int)MMO.Common.World.Rules.CTF.EEvents.ON_START_GAME, kill));
            server.Send(new SceneObjectEvent(2, (int)MMO.Common.World.Rules.Domination.EEvents.ON_KILL, kill));
            server.Send(new SceneObjectEvent(2, (int)MMO.Common.World.Rules.Domination.EEvents.ON_SWITCH_POINT, kill));
            server.Send(new SceneObjectReplication(2, Props("scoreTeam1", 7), new ItemCustomProperties()));
            server.Send(new SceneObjectReplication(1, Props("spawnDelay", 2.5f), new ItemCustomProperties()));
            // A float property replicated onto the CTF rules is read back through GetSpawnDelay.
            Assert.Equal(2.5f, ctf.GetSpawnDelay());

            // Every per-player dictionary is keyed by avatar 1. The single player is expected to
            // carry kills 2, deaths 3, golds 5 and xp 6, each value taken from its own dictionary.
            var end = new GameEnd { m_iWinnerTeamId = 2 };
            end.m_arAddGolds = new Dictionary<int, int> { { 1, 5 } };
            end.m_arKills = new Dictionary<int, int> { { 1, 2 } };
            end.m_arDeath = new Dictionary<int, int> { { 1, 3 } };
            end.m_arXp = new Dictionary<int, int> { { 1, 6 } };
            server.Send(end);
            var player = Assert.Single(server.Players);
            Assert.Equal(new[] { 1, 2, 3, 5, 6 }, new[] { player.AvatarId, player.Kills, player.Deads, player.Golds, player.Xp });

            // Skip(5) drops the entries recorded before these messages were sent. The eight
            // entries left follow the send order of the events, the two replications and the game
            // end.
            Assert.Equal(new[] { "kill me you", "rule event 0", "rule event 2", "kill me you", "rule event 1",
                "rule property scoreTeam1 7", "rule property spawnDelay 2.5", "game end 2" },
                server.Heard.Skip(5));
        }

        [Fact]
        public void DominationPointBonusGeneratorAndGameZone()
        {
            DominationPoint point = null;
            BonusGenerator bonus = null;
            GameZone zone = null;
            var server = new GameServer(true, scene =>
            {
                point = GameServer.Child<DominationPoint>(scene, 3);
                point.m_initPoint = new GameObject().transform;
                point.m_frendPoint = new GameObject().transform;
                point.m_enamyPoint = new GameObject().transform;
                point.m_captureState = new GameObject().transform;
                bonus = GameServer.Child<BonusGenerator>(scene, 4);
                bonus.m_view = new GameObject().transform;
                zone = GameServer.Child<GameZone>(scene, 5);
                zone.m_view = new GameObject().AddComponent<ParticleSystem>();
            });
            var teams = new List<int>();
            point.onChangeTeam = teams.Add;
            // Team 2 shows the enemy marker and hides the friend marker, and team 0 shows the
            // initial marker. A capture progress of 0.5 shows the capture state, but onChangeTeam
            // is called only for the two team changes, giving 2 then 0.
            server.Send(new SceneObjectReplication(3, Props("teamId", 2), new ItemCustomProperties()));
            Assert.True(point.m_enamyPoint.gameObject.activeSelf);
            Assert.False(point.m_frendPoint.gameObject.activeSelf);
            server.Send(new SceneObjectReplication(3, Props("teamId", 0), new ItemCustomProperties()));
            Assert.True(point.m_initPoint.gameObject.activeSelf);
            server.Send(new SceneObjectReplication(3, Props("captureProgress", 0.5f), new ItemCustomProperties()));
            Assert.True(point.m_captureState.gameObject.activeSelf);
            Assert.Equal(new[] { 2, 0 }, teams);

            int bonusId = -1;
            bonus.onChangeBonus = id => bonusId = id;
            // haveBonus false hides the bonus view. A new bonusId reaches onChangeBonus with its
            // value, here 6.
            server.Send(new SceneObjectReplication(4, Props("haveBonus", false), new ItemCustomProperties()));
            Assert.False(bonus.m_view.gameObject.activeSelf);
            server.Send(new SceneObjectReplication(4, Props("bonusId", 6), new ItemCustomProperties()));
            Assert.Equal(6, bonusId);

            // The view is switched off first, so the check shows that the radius replication turns
            // it back on and sets the particle shape's radius to 30.
            zone.m_view.gameObject.SetActive(false);
            server.Send(new SceneObjectReplication(5, Props("radius", 30f), new ItemCustomProperties()));
            Assert.True(zone.m_view.gameObject.activeSelf);
            Assert.Equal(30f, zone.m_view.shape.radius);
        }

        [Fact]
        public void SaveWritesTheObjectsAndTheirProperties()
        {
            var server = new GameServer(false, scene =>
            {
                scene.m_rules = GameServer.Child<CTF>(scene, 1);
                var trigger = GameServer.Child<ActivationTrigger>(scene, 2);
                trigger.bound = new MMO.Common.Mathv.Vec3(1, 2, 3);
                trigger.objects = new List<int> { 4 };
                trigger.activationRule = MMO.Common.World.SceneObjectTypes.EActivationRule.PLAYERS;
                GameServer.Child<Destroyable>(scene, 3).bound = new MMO.Common.Mathv.Vec3(1, 1, 1);
                GameServer.Child<BigRoket>(scene, 4);
                GameServer.Child<StaticCannon>(scene, 5).radius = 9;
                GameServer.Child<PlayerSpawnPoint>(scene, 6);
                GameServer.Child<AirDropSpawn>(scene, 7);
                GameServer.Child<DominationPoint>(scene, 8);
                GameServer.Child<BonusGenerator>(scene, 9).gameObject.isStatic = true;
                GameServer.Child<BuffArea>(scene, 10);
                GameServer.Child<GameZone>(scene, 11);
                GameServer.Child<Domination>(scene, 12);
            });
            // A GUID in the file name keeps parallel or repeated runs from sharing a file, and the
            // finally block deletes it.
            var file = Path.Combine(Path.GetTempPath(), "scene" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                Assert.True(server.Scene.Save(file));
                var xml = File.ReadAllText(file);
                // Each listed object type must appear as a type attribute in the saved XML.
                foreach (var type in new[] { "CTF", "ActivationTrigger", "Destroyable", "BigRoket", "StaticCannon", "PlayerSpawnPoint", "BonusGenerator", "GameZone" })
                    Assert.Contains("type=\"" + type + "\"", xml);
                // The carriage returns are removed so the multi-line match holds whatever line
                // endings the writer used. PLAYERS is expected to be written as the int 1.
                Assert.Contains("<name>activationRule</name>\n          <value xsi:type=\"xsd:int\">1</value>", xml.Replace("\r", ""));
                // The trigger's bound is written as a Vec3 with its parts as attributes.
                Assert.Contains("<value xsi:type=\"Vec3\" x=\"1\" y=\"2\" z=\"3\" />", xml);
                // The cannon's radius of 9 is written as a float value.
                Assert.Contains("<value xsi:type=\"xsd:float\">9</value>", xml);
                Assert.Contains("updatable=\"false\"", xml);

                // Without rules nothing is written and the file is kept.
                server.Scene.m_rules = null;
                Assert.False(server.Scene.Save(file));
                Assert.Equal(xml, File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }

    /// <summary>
    /// Drives one pool through creating, reusing, timed release, automatic release and cleanup,
    /// while setting the clock by hand.
    /// </summary>
    public class ObjectsPoolTests
    {
        [Fact]
        public void InstantiateReuseReleaseAutoReleaseAndCleanup()
        {
            var pool = new ObjectsPool(new GameObject("pool").transform);
            var prefab = new GameObject("spark").AddComponent<ObjectInPool>();
            Time.time = 1000;

            // The first copy is active, marked used and placed at the given position. The second
            // request makes a new copy, because the first is still in use.
            var first = pool.Instantiate(prefab, new Vector3(1, 0, 0), Quaternion.identity);
            Assert.True(first.Used);
            Assert.True(first.gameObject.activeSelf);
            Assert.Equal(1f, first.transform.position.x);
            var second = pool.Instantiate(prefab, new Vector3(), Quaternion.identity);
            Assert.NotSame(first, second);
            Assert.Equal(2, pool.ObjectsUsed);
            first.SetNoUse();
            Assert.False(first.gameObject.activeSelf);
            // A released copy is handed out again instead of a new one, so the "spark" list keeps
            // two entries.
            Assert.Same(first, pool.Instantiate(prefab, new Vector3(), Quaternion.identity));
            Assert.Equal(2, pool.Pool["spark"].Count);

            // A delayed release set at time 1000 with 2 seconds leaves the copy used at 1001 and
            // frees it by 1002.5.
            first.SetNoUse(2f);
            Time.time = 1001;
            Assert.True(first.Used);
            Time.time = 1002.5f;
            Assert.False(first.Used);

            second.m_fAvtoDeleteTime = 5;
            // LateUpdate is private, so it is called through reflection to run the automatic
            // deletion check without a frame loop.
            var lateUpdate = typeof(ObjectInPool).GetMethod("LateUpdate", BindingFlags.Instance | BindingFlags.NonPublic);
            lateUpdate.Invoke(second, null);
            Assert.True(second.Used);
            Time.time = 1006;
            lateUpdate.Invoke(second, null);
            // With the 5-second auto-delete time passed by 1006, the second copy is released and
            // no pooled objects are in use.
            Assert.False(second.Used);
            Assert.Equal(0, pool.ObjectsUsed);

            // Asking for a prefab name the pool has never seen returns null.
            Assert.Null(pool.Instantiate("missing", new Vector3(), Quaternion.identity));
            pool.Cleanup();
            Assert.Null(pool.Pool);
            // UnityEngine.Object converts to false once destroyed, so this shows that Cleanup
            // destroyed the pooled copy as well as clearing Pool.
            Assert.False(first.gameObject);
        }
    }

    /// <summary>
    /// Checks how ServerAddress is turned into DeterminatedServerAddress.
    /// </summary>
    public class NetSettingsTests
    {
        [Fact]
        public void DeterminatedServerAddress()
        {
            // An unset address gives an empty string. An IP with a port and a bare host name come
            // back unchanged, while a host name with a port is expected to resolve to the IPv4 or
            // the bracketed IPv6 loopback, keeping the port.
            Assert.Equal("", new NetSettings().DeterminatedServerAddress);
            Assert.Equal("127.0.0.1:5055", new NetSettings { ServerAddress = "127.0.0.1:5055" }.DeterminatedServerAddress);
            Assert.Equal("localhost", new NetSettings { ServerAddress = "localhost" }.DeterminatedServerAddress);
            Assert.Contains(new NetSettings { ServerAddress = "localhost:5055" }.DeterminatedServerAddress, new[] { "127.0.0.1:5055", "[::1]:5055" });
        }
    }

    /// <summary>
    /// Walks a connection through connect, one request and response, ping and disconnect, using the
    /// private peer to feed in network events.
    /// </summary>
    public class ConnectGameServerTestTests
    {
        [Fact]
        public void ConnectSendPingAndDisconnect()
        {
            var test = new ConnectGameServerTest();
            // A request made before connecting is refused.
            Assert.False(test.RequestOperation(EType.Cl2Sv_TrySpawn, null, null));
            Assert.True(test.Connect("localhost:5055"));
            Assert.Equal(PeerStateValue.Connecting, test.State);
            // The private m_peer field is read through reflection so the test can queue status
            // changes and responses and inspect the operations sent.
            var peer = (Peer)typeof(ConnectGameServerTest).GetField("m_peer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(test);
            peer.Enqueue(StatusCode.Connect);
            // OnUpdate handles the queued Connect status and moves the state from Connecting to
            // Connected.
            test.OnUpdate();
            Assert.Equal(PeerStateValue.Connected, test.State);

            test.OpManager.Register(new MMO.Client.Unity.Operations.Cl2Sv_TrySpawn());
            var answered = new Callback();
            Assert.True(test.RequestOperation(EType.Cl2Sv_TrySpawn, new MMO.Client.Unity.Operations.Cl2Sv_TrySpawn.Handler(null), answered.Heard));
            var sent = peer.SentOperations.Single();
            var parameters = new Cl2Sv_TrySpawn.Response().To();
            // The response copies the OperationId of the sent request so it can be matched to the
            // waiting callback. Without that, answered would not receive SUCCESS.
            parameters[(byte)OperationEnvData.OperationId] = sent.Parameters[(byte)OperationEnvData.OperationId];
            peer.Enqueue(new OperationResponse { OperationCode = sent.OperationCode, Parameters = parameters });
            test.OnUpdate();
            Assert.Equal(EOpRet.SUCCESS, answered.Result);

            peer.RoundTripTime = 42;
            // PingTime reports the peer's round-trip time.
            Assert.Equal(42, test.PingTime);
            test.Disconnect();
            Assert.Equal(PeerStateValue.Disconnected, peer.PeerState);
            // After a disconnect, requests are refused again. The second Disconnect must not
            // throw, or the fact fails.
            Assert.False(test.RequestOperation(EType.Cl2Sv_TrySpawn, null, null));
            test.Disconnect();
        }
    }
}

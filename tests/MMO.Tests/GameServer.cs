/*
 * Acts as the server side of a NetGame: it builds a Scene, connects a Peer and, when enter is
 * true, walks the game into the world with the local avatar as item 1. The constructor order
 * matters. Weapon tables are loaded first. The optional buildScene callback adds scene objects
 * before the Scene and its wrappers are started. Only then is the peer connected and the game
 * pumped. As the game's IGameListener it records each callback as a short string in Heard, which
 * tests compare with expected sequences. Players keeps the last game-end list.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using MMO.Client.Unity;
using MMO.Client.Unity.World;
using MMO.Client.Unity.World.Objects;
using MMO.Client.Unity.World.Rules;
using MMO.Common;
using MMO.Common.NetData;
using MMO.Common.Operations;
using UnityEngine;

namespace MMO.Tests
{
    /// <summary>
    /// Plays the game server for a NetGame with a Scene: connected, and in the world with the
    /// local avatar (item 1) when asked.
    /// </summary>
    internal class GameServer : TestServer, IGameListener
    {
        public readonly NetGame Game;
        public readonly Scene Scene;

        public GameServer(bool enter = true, Action<Scene> buildScene = null)
        {
            // Weapon 31 and bullet 32 must be in the static tables before any item or weapon
            // refers to them.
            LoadWeapons();
            Game = new NetGame(this, new NetSettings { ServerAddress = "localhost" });
            Scene = new GameObject("Scene").AddComponent<Scene>();
            if (buildScene != null)
                buildScene(Scene);
            Scene.Start();
            foreach (var so in Scene.gameObject.GetComponentsInChildren<SceneObjectWrapper>())
                so.Start();
            // The connect status is queued on the peer and handled by the following Pump, which
            // leaves the game Connected.
            Peer = new Peer(Game, ConnectionProtocol.Udp, false);
            Game.Init(Peer);
            Peer.Enqueue(StatusCode.Connect);
            Pump();
            if (!enter)
                return;
            // The request carries account 5, and the answer makes item 1 the avatar at x 2 in
            // world "w". The ItemProperties sent next give it revision 1, hp 400, team 1 and the
            // name "me", which tests later read back.
            MMO.Client.Unity.Operations.EnterToWorld.SendRequest(Game, 5, "token", -1, -1);
            Answer(EType.EnterToWorld, new EnterToWorld.Response { m_itemId = 1, m_strWorldName = "w", m_fPositionX = 2, m_fTileDimensionsX = 20 });
            var props = new ItemCustomProperties();
            props.SetInt("hp", 400);
            props.SetInt(MMO.Common.World.Rules.CTF.Property_ItemTeam, 1);
            props.SetString(ItemPropertiesName.Name, "me");
            Send(new ItemProperties((byte)EItemType.Avatar, 1, 1, props));
        }

        /// <summary>Weapon 31 shoots bullet 32: 6 bullets, one an attack, 0.5 s cooldown, 2 s reload.</summary>
        public static StaticData.Data.ReplicateTables Weapons()
        {
            var tables = new StaticData.Data.ReplicateTables();
            tables.weapon.Add(31, new StaticData.weapon
            {
                id = new Sql2Cs.Variant<int>(31),
                bullet_id = new Sql2Cs.Variant<int>(32),
                bullets_count = new Sql2Cs.Variant<int>(6),
                bullets_per_attack = new Sql2Cs.Variant<int>(1),
                cooldown = new Sql2Cs.Variant<float>(0.5f),
                reload_time = new Sql2Cs.Variant<float>(2f),
            });
            tables.bullet.Add(32, new StaticData.bullet());
            return tables;
        }

        /// <summary>
        /// Empties the weapon and bullet tables of the StaticDb instance and refills them from
        /// Weapons. These tables are process-wide, shared by every test that uses them.
        /// </summary>
        public static void LoadWeapons()
        {
            var tables = MMO.DbProxy.StaticDb.Instance.GetReplicationTables();
            var weapons = Weapons();
            tables.weapon.Clear();
            tables.bullet.Clear();
            foreach (var pair in weapons.weapon)
                tables.weapon.Add(pair.Key, pair.Value);
            foreach (var pair in weapons.bullet)
                tables.bullet.Add(pair.Key, pair.Value);
        }

        /// <summary>
        /// Adds a SceneObjectWrapper of type T with the given UniqueId as a child of the scene. It
        /// belongs in buildScene, because the constructor starts only the wrappers present at that
        /// point.
        /// </summary>
        public static T Child<T>(Scene scene, int id) where T : SceneObjectWrapper, new()
        {
            var go = new GameObject(typeof(T).Name + id);
            go.transform.parent = scene.transform;
            go.AddComponent<UniqueId>().id = id;
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Each pump runs one NetGame update, which handles whatever the peer has queued.
        /// </summary>
        protected override void Pump()
        {
            Game.OnUpdate();
        }

        /// <summary>
        /// Debug logging is off and LogDebug does nothing, so only errors reach Heard.
        /// </summary>
        public bool IsDebugLogEnabled { get { return false; } }

        public void LogDebug(NetGame game, string message)
        {
        }

        public void LogError(NetGame game, string message)
        {
            Heard.Add("error " + message);
        }

        public void OnConnect(NetGame game)
        {
            Heard.Add("connect");
        }

        public void OnSpawnLocalPlayer(NetGame game, Item item, string strPrefabName, Vector3 pos)
        {
            Heard.Add("spawn " + item.Id + " " + pos.x);
        }

        public void OnDisconnect(NetGame game, StatusCode returnCode)
        {
            Heard.Add("disconnect " + returnCode);
        }

        public void OnItemAdded(NetGame game, Item item)
        {
            Heard.Add("added " + item.Type + " " + item.Id);
        }

        public void OnItemRemoved(NetGame game, Item item)
        {
            Heard.Add("removed " + item.Type + " " + item.Id);
        }

        public void OnSceneObjectAdded(SceneObjectWrapper so)
        {
            Heard.Add("scene object " + so.Id);
        }

        public void ShowKillInfo(NetGame game, string killer, string target)
        {
            Heard.Add("kill " + killer + " " + target);
        }

        public List<PlayerInfo> Players;

        public void OnGameEnd(int iWinnerTeam, List<PlayerInfo> arPlayersInfo)
        {
            Heard.Add("game end " + iWinnerTeam);
            Players = arPlayersInfo;
        }

        public void OnGameRulerEvent(NetGame game, int iEvent, System.Collections.Hashtable param)
        {
            Heard.Add("rule event " + iEvent);
        }

        public void OnGameRulesPropertyChanged(NetGame game, string name, object value)
        {
            Heard.Add("rule property " + name + " " + value);
        }

        public void OnPlaterGameResult(NetGame game, PlayerGameResult data)
        {
            Heard.Add("result " + data.m_addMoney);
        }

        /// <summary>
        /// A null caster is written as -1.
        /// </summary>
        public void OnPlayerDamageInfo(Item caster, StaticData.EChunks chunk)
        {
            Heard.Add("damage " + (caster == null ? -1 : caster.Id) + " " + (byte)chunk);
        }
    }
}

/*
 * Runs the client's local mode without a game server. A ClientStart and a Scene are started, and
 * frames are advanced by setting Time.time directly. The tests check the login and world entry
 * this performs, and how the local server answers purchases and operations it does not serve. The
 * assembly attribute below turns off parallel runs, since these and the other tests set static
 * state such as Time.time, PlayerPrefs and the StaticDb tables.
 */
using System.Collections.Generic;
using MMO.Client.Unity;
using MMO.Client.Unity.Items;
using MMO.Client.Unity.World;
using MMO.Common;
using MMO.Common.Operations;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MMO.Tests
{
    public class LocalGameTests
    {
        private static ClientStart StartLocalGame(int frames)
        {
            // Money and gold both start at zero, so the gold exchange has nothing to spend.
            PlayerPrefs.SetInt("sv_m_money", 0);
            PlayerPrefs.SetInt("sv_m_gold", 0);
            var start = new GameObject("Start").AddComponent<ClientStart>();
            var scene = new GameObject("Scene").AddComponent<Scene>();
            start.Start();
            scene.Start();
            // Each frame moves Time.time 0.1 s forward and then calls ClientStart.Update.
            for (int i = 0; i < frames; ++i)
            {
                Time.time += 0.1f;
                start.Update();
            }
            return start;
        }

        [Fact]
        public void TheStartLogsInAndEntersTheWorldOnTheLocalServer()
        {
            var start = StartLocalGame(3);

            // After three frames the local login has finished: account 0, token "LOCAL_GAME", one
            // item, and avatar 0 in world "local" with hp 400.
            Assert.Equal(0, start.Rc.AccountId);
            Assert.Equal("LOCAL_GAME", start.Rc.Token);
            Assert.Equal("LP", start.Rc.UserName);
            Assert.Single(start.Rc.Items);
            Assert.Equal("local", start.Game.WorldData.Name);
            Assert.Equal(MMO.Client.Unity.GameStates.GameState.Connected, start.Game.State);
            MyItem avatar = start.Game.Avatar;
            Assert.Equal(0, avatar.Id);
            Assert.Same(avatar, start.Game.Items[EItemType.Avatar][0]);
            Assert.Equal(400, avatar.Property["hp"]);
            Assert.Equal(0, avatar.PropertyRevision);
            Assert.IsType<MMO.Client.Unity.Utils.ObjectsPool>(start.Game.PoolObjectsFactory);
        }

        [Fact]
        public void TheLocalPurchaseRefusesAWrongTokenAndAGoldExchangeWithoutMoney()
        {
            var start = StartLocalGame(2);
            var results = new List<bool>();
            System.Action<IOperationHandler, EOpRet> heard = (h, ret) =>
                results.Add(((Cl2Sv_BuyGolds.Response)h.GetResponse()).m_bSuccess);

            // Both purchases report through the same callback. One Update delivers both answers,
            // each unsuccessful, and the balances stay at zero.
            start.Rc.TryBuyMoney(100, "order", "signature", heard);
            start.Rc.TryBuyGold(2500, heard);
            start.Update();

            Assert.Equal(new[] { false, false }, results);
            Assert.Equal(0, start.Rc.Money);
            Assert.Equal(0, start.Rc.Golds);
        }

        [Fact]
        public void AnOperationTheLocalServerDoesNotServeComesBackAsAFailure()
        {
            var start = StartLocalGame(2);
            EOpRet? result = null;
            // Operations the local server does not serve are answered with FAULED after one
            // Update.
            MMO.Client.Unity.Operations.Cl2Rc_GetTopClans.SendRequest(start.Rc, (h, ret) => result = ret);
            start.Update();
            Assert.Equal(EOpRet.FAULED, result);
        }
    }
}

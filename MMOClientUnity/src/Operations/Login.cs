/*
 * Client side of login. SendRequest sends the access GUID and the static data version reliably
 * through Rc. When the reply's login type is at or above eNORMAL, Handler.OnStart replaces Rc's
 * account state, rebuilding Items from the vehicle map and Friends from the friend maps. It calls
 * the listener's OnLogining last, so the listener sees a fully filled Rc. Lower login types leave
 * Rc untouched and still return SUCCESS.
 */
using System;
using System.Collections.Generic;
using MMO.Client.Unity.Reseption;
using StaticData;
using UnityEngine;
using MMO.Common.Operations;
using MMO.Client.Unity;
using MMO.Client.Unity.Operations;
 
namespace MMO.Client.Unity.Operations
{
    public class Login : MMO.Common.Operations.Login
    {
        public static Handler SendRequest(Rc rc, string accessGuid, Action<MMO.Common.IOperationHandler, MMO.Common.EOpRet> callback = null)
        {
            Handler h = new Handler(rc);
            h.Request.m_accessGuid = accessGuid;
            h.Request.m_dataVersion = StaticData.Data.DATA_VERSION;
            rc.RequestOperation(MMO.Common.Operations.EType.Login, h, callback, true);
            return h;
        }

        public class Handler : MMO.Common.Operations.ClBaseOperationHandler<Request, Response>
        {
            private Rc m_rc;

            public Handler(Rc rc) : base(new Request(), new Response())
            {
                m_rc = rc;
            }

            public override MMO.Common.EOpRet OnStart()
            {
                if (Response.m_eLoginType >= ELoginType.eNORMAL)
                {

                    m_rc.AccountId = Response.m_iAccontId;
                    m_rc.Token = Response.m_strConnectionToken;
                    m_rc.Golds = Response.m_iGolds;
                    // Items and Friends are new lists, so entries from an earlier login are
                    // discarded rather than merged.
                    m_rc.Items = new List<StaticData.item>();
                    m_rc.Friends = new List<FriendInfo>();
                    m_rc.Xp = Response.m_xp;
                    m_rc.UserName = Response.m_strUserName;
                    m_rc.Money = Response.m_iMoney;
                    m_rc.ChatBannedMinutesTime = Response.m_iChatBannedMinutesTime;
                    m_rc.AccountType = Response.m_iAccountType;
                    m_rc.SelectedVechicleId = Response.m_iSelectedVechicleId;
                    m_rc.AccountCreateSecondsTime = Response.m_iAccontCreateSecondsTime;
                    // Time.time is the Unity time, in seconds since startup, at which this reply
                    // was handled.
                    m_rc.LoginTime = Time.time;
                    m_rc.VipEndSecondsTime = Response.m_vipEndSecondsTime;
                    m_rc.ClanId = Response.m_clanId;
                    foreach (var kvp in Response.m_vehicles)
                    {
                        StaticData.item item = new StaticData.item();
                        item.id = new Sql2Cs.Variant<int>(kvp.Key);
                        SItemInfo itemInfo = Response.m_vehicles[kvp.Key];
                        // The second Variant argument is true for negative ids: weapon id -1 gives
                        // (-1, true), while 0 gives (0, false). The upgrade fields use the
                        // one-argument form.
                        item.vehicle_id = new Sql2Cs.Variant<int>(itemInfo.m_vehicleId, itemInfo.m_vehicleId < 0);
                        item.upgrade_armor = new Sql2Cs.Variant<int>(itemInfo.m_upgradeArmor);
                        item.upgrade_engine = new Sql2Cs.Variant<int>(itemInfo.m_upgradeEngine);
                        item.upgrade_tower = new Sql2Cs.Variant<int>(itemInfo.m_upgradeTower);
                        item.upgrade_track = new Sql2Cs.Variant<int>(itemInfo.m_upgradeTrack);
                        item.upgrade_gun = new Sql2Cs.Variant<int>(itemInfo.m_upgradeGun);
                        item.weapon_id = new Sql2Cs.Variant<int>(itemInfo.m_weaponId, itemInfo.m_weaponId < 0);
                        item.custom_item_id = new Sql2Cs.Variant<int>(itemInfo.m_customItemId, itemInfo.m_customItemId < 0);
                        m_rc.Items.Add(item);
                    }
                    foreach (int id in Response.m_friends.Keys)
                    {
                        FriendInfo finfo = new FriendInfo();
                        finfo.id = id;
                        finfo.name = Response.m_friends[id];
                        // m_friendsStates needs an entry for every friend id, or the indexer
                        // throws; state 1 means online, and any other byte means offline.
                        finfo.online = Response.m_friendsStates[id] == 1;
                        m_rc.Friends.Add(finfo);
                    }
                    m_rc.Listener.OnLogining(Response.m_iAccontId, Response.m_strConnectionToken);
                }
                return MMO.Common.EOpRet.SUCCESS;
            }
        }
    }
}

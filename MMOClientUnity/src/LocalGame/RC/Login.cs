/*
 * Server-side Login for the local peer. Whatever the request holds, it answers with a fixed
 * normal-login account whose token, gold and money come from the peer, and which owns one vehicle
 * under key 0. The friend maps are left empty but not null, because the client Login handler
 * iterates them.
 */
using System.Collections.Generic;
using MMO.Common;
using MMO.Common.Operations;
using MMO.DbProxy;

namespace MMO.Client.Unity.LocalGame.RC
{
    public class Login : MMO.Common.Operations.Login
    {
        #region properties

        internal PeerLocalServer SvPeer { get; set; }

        #endregion

        #region constructors

        public Login(PeerLocalServer peer)
        {
            SvPeer = peer;
        }

        #endregion

        public override IOperationHandler CreateHandler()
        {
            return new Handler(SvPeer);
        }

        public class Handler : SvBaseOperationHandler<Request, Response, PeerLocalServer>
        {
            internal Handler(PeerLocalServer peer) : base(peer)
            {
            }

            public override EOpRet OnStart()
            {
                // eNORMAL passes the client's m_eLoginType >= eNORMAL check, so the client applies
                // the rest of this response.
                Response.m_eLoginType = ELoginType.eNORMAL;
                Response.m_iAccontId = 0;
                Response.m_strConnectionToken = Peer.Token;
                Response.m_iGolds = Peer.m_gold;
                Response.m_vehicles = new Dictionary<int, SItemInfo>();
                Response.m_friends = new Dictionary<int, string>();
                Response.m_friendsStates = new Dictionary<int, byte>();
                Response.m_strUserName = "LP";
                Response.m_xp = 0;
                Response.m_iMoney = Peer.m_money;
                Response.m_iAccountType = 0;
                Response.m_iChatBannedMinutesTime = 0;
                Response.m_iSelectedVechicleId = 0;
                Response.m_iAccontCreateSecondsTime = 0;
                Response.m_vipEndSecondsTime = 100000000;
                Response.m_clanId = -1;

                SItemInfo itemInfo = new SItemInfo();
                itemInfo.m_vehicleId = 0;
                itemInfo.m_upgradeArmor = 0;
                itemInfo.m_upgradeEngine = 0;
                itemInfo.m_upgradeTower = 0;
                itemInfo.m_upgradeTrack = 0;
                itemInfo.m_upgradeGun = 0;
                itemInfo.m_weaponId = 0;
                itemInfo.m_customItemId = 0;

                // Key 0 becomes the id of the item the client builds; the zero fields give it
                // vehicle 0 with no upgrades.
                Response.m_vehicles.Add(0, itemInfo);

                return EOpRet.SUCCESS;
            }
        }
    }
}

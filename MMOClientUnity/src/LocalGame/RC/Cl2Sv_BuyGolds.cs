/*
 * Server-side purchase handler for the local peer, with two branches. A positive m_iGolds selects
 * a fixed-price exchange: one of five pack sizes is matched, and money is swapped for gold if the
 * peer can afford it. Otherwise m_strToken is compared with hashes of Peer.Token joined with a set
 * of amounts. A match credits that amount of money, or, for one amount, a bonus of gold, money and
 * an item. Every outcome, failures included, returns SUCCESS and reports failure through
 * m_bSuccess.
 */
using ExitGames.Client.Photon;
using MMO.Common;
using MMO.Common.Operations;
using MMO.Common.Utils;
using MMO.DbProxy;

namespace MMO.Client.Unity.LocalGame.RC
{
    public class Cl2Sv_BuyGolds : MMO.Common.Operations.Cl2Sv_BuyGolds
    {
        #region properties

        internal PeerLocalServer SvPeer { get; set; }

        #endregion

        #region constructors

        public Cl2Sv_BuyGolds(PeerLocalServer peer)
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

            private static readonly object m_transactionLock = new object();

            public override EOpRet OnStart()
            {
                try
                {
                    // Only the five pack sizes below are accepted; any other positive amount, or
                    // too little money, ends with m_bSuccess false. Example: m_iGolds 2500 with
                    // 300 money leaves 50 money and adds 750 gold.
                    if (Request.m_iGolds > 0)
                    {

                        if (Request.m_iGolds == 2500 && Peer.m_money >= 250)
                        {

                            Peer.AddMoney(-250);
                            Peer.AddGold(750);

                            Peer.WriteToDb();
                            Response.m_bSuccess = true;
                            Response.m_iGolds = Peer.m_gold;
                            Response.m_iMoney = Peer.m_money;
                            return EOpRet.SUCCESS;
                        }

                        if (Request.m_iGolds == 7500 && Peer.m_money >= 650)
                        {

                            Peer.AddMoney(-650);
                            Peer.AddGold(2000);

                            Peer.WriteToDb();
                            Response.m_bSuccess = true;
                            Response.m_iGolds = Peer.m_gold;
                            Response.m_iMoney = Peer.m_money;
                            return EOpRet.SUCCESS;
                        }

                        if (Request.m_iGolds == 25000 && Peer.m_money >= 2000)
                        {

                            Peer.AddMoney(-2000);
                            Peer.AddGold(7000);

                            Peer.WriteToDb();
                            Response.m_bSuccess = true;
                            Response.m_iGolds = Peer.m_gold;
                            Response.m_iMoney = Peer.m_money;
                            return EOpRet.SUCCESS;
                        }

                        if (Request.m_iGolds == 75000 && Peer.m_money >= 5400)
                        {

                            Peer.AddMoney(-5400);
                            Peer.AddGold(20000);

                            Peer.WriteToDb();
                            Response.m_bSuccess = true;
                            Response.m_iGolds = Peer.m_gold;
                            Response.m_iMoney = Peer.m_money;
                            return EOpRet.SUCCESS;
                        }

                        if (Request.m_iGolds == 250000 && Peer.m_money >= 16500)
                        {

                            Peer.AddMoney(-16500);
                            Peer.AddGold(70000);

                            Peer.WriteToDb();
                            Response.m_bSuccess = true;
                            Response.m_iGolds = Peer.m_gold;
                            Response.m_iMoney = Peer.m_money;
                            return EOpRet.SUCCESS;
                        }

                        Response.m_bSuccess = false;
                        return EOpRet.SUCCESS;
                    }
                        

                    // Reached for zero or negative m_iGolds. Each hash mirrors the client
                    // SendRequest, which hashes rc.Token plus the count when bBuyGolds is false.
                    // Example: count 1200 gives Hash(Token + "1200"), which equals strToken_2 and
                    // credits 1200 money.
                    string strToken;
                    
                    strToken = String.Hash(Peer.Token + "500");
                    var strToken_2 = String.Hash(Peer.Token + "1200");
                    var strToken_5 = String.Hash(Peer.Token + "2500");
                    var strToken_15 = String.Hash(Peer.Token + "6500");
                    var strToken_30 = String.Hash(Peer.Token + "14000");
                    
                    var strToken_special = String.Hash(Peer.Token + "777");
                    var strToken_special_v2 = String.Hash(Peer.Token + "888");

                    int iMoney = 0;
                    // Checks run in order and a later match overwrites iMoney; with no match
                    // iMoney stays 0, which is the failure case below.
                    if (strToken == Request.m_strToken)
                        iMoney = 500;

                    if (strToken_2 == Request.m_strToken)
                        iMoney = 1200;

                    if (strToken_5 == Request.m_strToken)
                        iMoney = 2500;

                    if (strToken_15 == Request.m_strToken)
                        iMoney = 6500;

                    if (strToken_30 == Request.m_strToken)
                        iMoney = 14000;
                    
                    if (strToken_special == Request.m_strToken)
                        iMoney = 777;

                    if (strToken_special_v2 == Request.m_strToken)
                        iMoney = 888;

                    // The 777 hash returns here instead of crediting iMoney. It grants 250 gold,
                    // 100 money and an item whose id is Peer.NextItemId and vehicle id 55. The
                    // client handler adds that item because m_iItemId is positive.
                    if (strToken_special == Request.m_strToken)
                    {
                        Peer.AddGold(250);
                        Peer.AddMoney(100);
                        Peer.WriteToDb();
                        Response.m_bSuccess = true;
                        Response.m_iItemId = Peer.NextItemId;
                        Response.m_iVehicleId = 55;
                        Response.m_iGolds = Peer.m_gold;
                        Response.m_iMoney = Peer.m_money;

                        return EOpRet.SUCCESS;
                    }

                    if (iMoney == 0)
                    {
                        Response.m_bSuccess = false;
                        return EOpRet.SUCCESS;
                    }

                    // m_transactionLock is static and shared by every Handler instance, so no two
                    // credits can run this block at once.
                    lock (m_transactionLock) // lock while money increasing
                    {
                        Peer.AddMoney(iMoney);
                        Peer.WriteToDb();

                        Response.m_bSuccess = true;
                        Response.m_iGolds = Peer.m_gold;
                        Response.m_iMoney = Peer.m_money;
                    }

                    return EOpRet.SUCCESS;
                }
                catch (System.Exception)
                {
                    // Any exception is reported as an unsuccessful purchase with the peer's
                    // current balances. It still returns SUCCESS, so the local dispatcher sends a
                    // response rather than an id-only failure reply.
                    Response.m_bSuccess = false;
                    Response.m_iGolds = Peer.m_gold;
                    Response.m_iMoney = Peer.m_money;
                    return EOpRet.SUCCESS;
                }
            }

           
        }
    }
}

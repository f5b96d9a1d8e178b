/*
 * Client side of a purchase. SendRequest hashes rc.Token with the count to form the request token
 * and attaches the order id and signature. It sets m_iGolds only when buying gold, so the local
 * server takes its pack-exchange branch for gold and its token branch otherwise. Handler.OnStart
 * applies a successful reply to Rc: new gold and money, plus a vehicle item when m_iItemId is
 * positive.
 */
using System;
using MMO.Common;
using MMO.Common.Operations;
using MMO.Client.Unity.Reseption;
using MMO.Common.Utils;

namespace MMO.Client.Unity.Operations
{
    public class Cl2Sv_BuyGolds : global::MMO.Common.Operations.Cl2Sv_BuyGolds
	{
		/// <summary>
		/// Sends the request
		/// </summary>
		/// <param name="rc">PerInstance server data manager</param>
		public static Handler SendRequest(Rc rc, string orderId, string signature, int iCount , bool bBuyGolds, Action<IOperationHandler, EOpRet> callback = null)
		{
            string sCreated = global::MMO.Common.Utils.String.Hash(rc.Token + iCount.ToString());
			var requestHandler = new Handler(rc);
			requestHandler.Request.m_strOrder = orderId;
            requestHandler.Request.m_strTransaction = signature;
			requestHandler.Request.m_strToken = sCreated;
            if (bBuyGolds)
            {
                requestHandler.Request.m_iGolds = iCount;
            }
			rc.RequestOperation((EType)15, requestHandler, callback, true);

			return requestHandler;
		}

		/// <inheritdoc />
		public class Handler : ClBaseOperationHandler<Request, Response>
		{
			private Rc m_rc;
			public Handler(Rc rc) : base(new Request(), new Response())
			{
				this.m_rc = rc;
			}

			public override EOpRet OnStart()
			{
				if (Response.m_bSuccess)
                {
                    // Only positive ids add an item; the local server sets m_iItemId only in its
                    // 777 bonus branch.
                    if (Response.m_iItemId > 0)
                    {
                        StaticData.item vehicle = new StaticData.item();
                        vehicle.id = new Sql2Cs.Variant<int>(Response.m_iItemId);
                        // vehicle_id and weapon_id use the parameterless Variant, while
                        // custom_item_id holds the reply's vehicle id.
                        vehicle.vehicle_id = new Sql2Cs.Variant<int>();
                        vehicle.upgrade_armor = new Sql2Cs.Variant<int>(0);
                        vehicle.upgrade_engine = new Sql2Cs.Variant<int>(0);
                        vehicle.upgrade_gun = new Sql2Cs.Variant<int>(0);
                        vehicle.upgrade_tower = new Sql2Cs.Variant<int>(0);
                        vehicle.upgrade_track = new Sql2Cs.Variant<int>(0);
                        vehicle.weapon_id = new Sql2Cs.Variant<int>();
                        vehicle.custom_item_id = new Sql2Cs.Variant<int>(Response.m_iVehicleId);
                        m_rc.Items.Add(vehicle);
                    }

                    // Balances are copied only on success; a failed reply leaves Rc unchanged,
                    // even though the server sends current values.
                    m_rc.Golds = Response.m_iGolds;
                    m_rc.Money = Response.m_iMoney;
                }

				return EOpRet.SUCCESS;
			}
		}
	}
}

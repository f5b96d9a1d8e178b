/*
 * Requests a vehicle purchase from the server through Rc, passing the vehicle id along with order,
 * transaction and sale-token strings. When the Response reports success, OnStart mirrors the
 * purchase locally. It appends a new item row for the vehicle to Rc.Items and replaces Rc's gold
 * and money with the server's totals.
 */
using UnityEngine;
using MMO.Common.Operations;
using StaticData;
using MMO.Client.Unity;
using MMO.Client.Unity.Reseption;

namespace MMO.Client.Unity.Operations
{
    public class TryBuyVehicle : MMO.Common.Operations.TryBuyVehicle
    {
        public static Handler SendRequest(Rc rc, int iVehicleId, string orderId, string signature, string strSaleToken, System.Action<MMO.Common.IOperationHandler, MMO.Common.EOpRet> callback = null)
        {
            Handler h = new Handler(rc);
            h.Request.m_iVehicleId = iVehicleId;
            h.Request.m_strOrder = orderId;
            // The argument named signature is stored in the transaction field.
            h.Request.m_strTransaction = signature;
            h.Request.m_strSaleToken = strSaleToken;
            rc.RequestOperation(MMO.Common.Operations.EType.TryBuyVehicle, h, callback, true);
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
                // A failed purchase leaves Rc untouched, and the method returns SUCCESS in both
                // cases.
                if (Response.m_bSuccess)
                {
                    item item = new item();
                    item.id = new Sql2Cs.Variant<int>(Response.m_iItemId);
                    item.vehicle_id = new Sql2Cs.Variant<int>(Response.m_iVehicleId);
                    // A newly bought vehicle starts with every upgrade level at 0, and its weapon
                    // and custom item are left as default Variants.
                    item.upgrade_armor = new Sql2Cs.Variant<int>(0);
                    item.upgrade_engine = new Sql2Cs.Variant<int>(0);
                    item.upgrade_gun = new Sql2Cs.Variant<int>(0);
                    item.upgrade_tower = new Sql2Cs.Variant<int>(0);
                    item.upgrade_track = new Sql2Cs.Variant<int>(0);
                    item.weapon_id = new Sql2Cs.Variant<int>();
                    item.custom_item_id = new Sql2Cs.Variant<int>();
                    m_rc.Items.Add(item);
                    // The totals are assigned rather than adjusted, so the server's values replace
                    // the local ones.
                    m_rc.Golds = Response.m_iGolds;
                    m_rc.Money = Response.m_iMoney;
                }
                return MMO.Common.EOpRet.SUCCESS;
            }
        }
    }
}

/*
 * Buys a custom item by id and mirrors a successful purchase in the client's local state.
 * SendRequest puts the id in the Request and submits it through rc.RequestOperation. When OnStart
 * runs after a successful purchase, it adds a new item record to m_rc.Items and copies the
 * server's currency totals.
 */
using MMO.Client.Unity.Reseption;
using MMO.Common;
using MMO.Common.Operations;
using StaticData;
using Sql2Cs;
using System;

namespace MMO.Client.Unity.Operations
{
  public class Cl2Rc_TryBuyCustomItem : MMO.Common.Operations.Cl2Rc_TryBuyCustomItem
  {
    public static Cl2Rc_TryBuyCustomItem.Handler SendRequest(
      Rc rc,
      int customItemId,
      Action<IOperationHandler, EOpRet> callback = null)
    {
      Cl2Rc_TryBuyCustomItem.Handler h = new Cl2Rc_TryBuyCustomItem.Handler(rc);
      h.Request.m_customItemId = customItemId;
      rc.RequestOperation(EType.Cl2Rc_TryBuyCustomItem, h, callback, true);
      return h;
    }

    public class Handler : ClBaseOperationHandler<Request, Response>
    {
      private Rc m_rc;

      public Handler(Rc rc)
        : base(new Request(), new Response())
      {
        this.m_rc = rc;
      }

      public override EOpRet OnStart()
      {
        // A failed purchase adds nothing and keeps the old balances, yet OnStart still returns
        // SUCCESS, so callers must read Response.m_success themselves.
        if (this.Response.m_success)
        {
          item obj = new item();
          obj.id = new Variant<int>(this.Response.m_itemId, false);
          // vehicle_id and weapon_id stay default-constructed Variants, while the fields this item
          // does carry are given explicit values.
          obj.vehicle_id = new Variant<int>();
          obj.weapon_id = new Variant<int>();
          obj.custom_item_id = new Variant<int>(this.Response.m_customItemId, false);
          // A newly bought item starts with every upgrade level at 0.
          obj.upgrade_armor = new Variant<int>(0, false);
          obj.upgrade_engine = new Variant<int>(0, false);
          obj.upgrade_gun = new Variant<int>(0, false);
          obj.upgrade_tower = new Variant<int>(0, false);
          obj.upgrade_track = new Variant<int>(0, false);
          this.m_rc.Items.Add(obj);
          // Golds and Money are overwritten with the server's totals, not reduced locally by a
          // price.
          this.m_rc.Golds = this.Response.m_golds;
          this.m_rc.Money = this.Response.m_money;
        }
        return EOpRet.SUCCESS;
      }
    }
  }
}

/*
 * Asks the server to finish an upgrade on an item, optionally paying with money, and then settles
 * the client's copy of that upgrade. OnStart relies on Cl2Rc_TryStartUpgrade having set
 * Rc.Instance.ActiveUpgrade and stored the pending level as a negative number. On return code 0 it
 * makes the item's levels positive again and clears ActiveUpgrade.
 */
using MMO.Client.Unity.Reseption;
using MMO.Common;
using MMO.Common.Operations;
using System;

namespace MMO.Client.Unity.Operations
{
  public class Cl2Rc_TryEndUpgrade : MMO.Common.Operations.Cl2Rc_TryEndUpgrade
  {
    public static Cl2Rc_TryEndUpgrade.Handler SendRequest(
      Rc rc,
      EUpgradeType eType,
      int iItemId,
      bool bUseMoney,
      Action<IOperationHandler, EOpRet> callback = null)
    {
      Cl2Rc_TryEndUpgrade.Handler h = new Cl2Rc_TryEndUpgrade.Handler(rc);
      h.Request.m_upgrateType = (byte) eType;
      h.Request.m_itemId = iItemId;
      h.Request.m_useMoney = bUseMoney;
      rc.RequestOperation(EType.Cl2Rc_TryEndUpgrade, h, callback, true);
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
        // Money is refreshed before the return code is checked, so it updates even when the
        // upgrade did not finish.
        Rc.Instance.Money = this.Response.m_money;
        if (this.Response.m_retCode == 0)
        {
          // Reads through Rc.Instance, not m_rc. It finds the item by ActiveUpgrade.ItemId rather
          // than the request's m_itemId, so ActiveUpgrade must be set when a success code arrives.
          foreach (StaticData.item obj in Rc.Instance.Items)
          {
            if (obj.id.Value == Rc.Instance.ActiveUpgrade.ItemId)
            {
              // Only the field that TryStartUpgrade negated changes: for example, upgrade_gun -3
              // becomes 3, while a field that is already 2 stays 2.
              obj.upgrade_armor.Value = Math.Abs(obj.upgrade_armor.Value);
              obj.upgrade_engine.Value = Math.Abs(obj.upgrade_engine.Value);
              obj.upgrade_gun.Value = Math.Abs(obj.upgrade_gun.Value);
              obj.upgrade_tower.Value = Math.Abs(obj.upgrade_tower.Value);
              obj.upgrade_track.Value = Math.Abs(obj.upgrade_track.Value);
              break;
            }
          }
          // Cleared only on code 0; on any other code the pending upgrade and its negative level
          // remain.
          Rc.Instance.ActiveUpgrade = null;
          return EOpRet.SUCCESS;
        }
        return EOpRet.SUCCESS;
      }
    }
  }
}

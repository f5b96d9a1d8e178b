/*
 * Starts an upgrade of a given type on a vehicle, or only asks for its status, and records the
 * pending upgrade on the client. When the response is accepted, OnStart finds the item by the
 * returned id and fills a new Rc.Instance.ActiveUpgrade from the response. It then stores the
 * target level as a negative value in the matching upgrade field, which Cl2Rc_TryEndUpgrade later
 * turns positive with Math.Abs.
 */
using MMO.Client.Unity.Reseption;
using MMO.Common;
using MMO.Common.Operations;
using System;
using UnityEngine;

namespace MMO.Client.Unity.Operations
{
  public class Cl2Rc_TryStartUpgrade : MMO.Common.Operations.Cl2Rc_TryStartUpgrade
  {
    public static Cl2Rc_TryStartUpgrade.Handler SendRequest(
      Rc rc,
      EUpgradeType eType,
      int iVehicleId,
      bool checkStatusOnly,
      Action<IOperationHandler, EOpRet> callback = null)
    {
      Cl2Rc_TryStartUpgrade.Handler h = new Cl2Rc_TryStartUpgrade.Handler(rc);
      h.Request.m_upgrateType = (byte) eType;
      h.Request.m_vehicleId = iVehicleId;
      h.Request.m_checkStatusOnly = checkStatusOnly;
      rc.RequestOperation(EType.Cl2Rc_TryStartUpgrade, h, callback, true);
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
        // Golds come from the response before any error check, so the balance updates even on
        // failure.
        Rc.Instance.Golds = this.Response.m_golds;
        // && binds tighter than ||, so the response is accepted on code 0, or on code 2 only for a
        // status-only request. For example, code 2 with m_checkStatusOnly false records nothing.
        if (this.Response.m_iErrorCode == 0 || this.Response.m_iErrorCode == 2 && this.Request.m_checkStatusOnly)
        {
          foreach (StaticData.item obj in Rc.Instance.Items)
          {
            // Matched by the response's m_itemId; if no item has that id, ActiveUpgrade is neither
            // created nor changed.
            if (obj.id.Value == this.Response.m_itemId)
            {
              // Any previous ActiveUpgrade is replaced with a new one.
              Rc.Instance.ActiveUpgrade = new ActiveUpgrade();
              Rc.Instance.ActiveUpgrade.ItemId = obj.id.Value;
              Rc.Instance.ActiveUpgrade.VehicleId = obj.vehicle_id.Value;
              Rc.Instance.ActiveUpgrade.UpgradeType = (EUpgradeType) this.Response.m_upgradeType;
              Rc.Instance.ActiveUpgrade.TimeDiff = this.Response.m_upgradeTimeSec;
              Rc.Instance.ActiveUpgrade.Level = this.Response.m_upgradeLevel;
              // Unity's Time.time at handling is stored next to the server's TimeDiff from the
              // same response.
              Rc.Instance.ActiveUpgrade.ResponceTime = Time.time;
              // A level of 2 for eARMOR, for example, sets upgrade_armor to -2. Types without a
              // case leave every field unchanged.
              switch (Rc.Instance.ActiveUpgrade.UpgradeType)
              {
                case EUpgradeType.eTOWER:
                  obj.upgrade_tower.Value = -this.Response.m_upgradeLevel;
                  break;
                case EUpgradeType.eCANNON:
                  obj.upgrade_gun.Value = -this.Response.m_upgradeLevel;
                  break;
                case EUpgradeType.eARMOR:
                  obj.upgrade_armor.Value = -this.Response.m_upgradeLevel;
                  break;
                case EUpgradeType.eTRACK:
                  obj.upgrade_track.Value = -this.Response.m_upgradeLevel;
                  break;
                case EUpgradeType.eENGINE:
                  obj.upgrade_engine.Value = -this.Response.m_upgradeLevel;
                  break;
              }
              break;
            }
          }
        }
        return EOpRet.SUCCESS;
      }
    }
  }
}

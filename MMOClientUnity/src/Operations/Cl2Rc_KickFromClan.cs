/*
 * Asks the server to remove a player from a clan. SendRequest fills a Handler's Request with the
 * player and clan ids and passes it to rc.RequestOperation. When OnStart runs, it clears the
 * client's clan data only if the removed player is the local account.
 */
using MMO.Client.Unity.Reseption;
using MMO.Common;
using MMO.Common.Operations;
using System;

namespace MMO.Client.Unity.Operations
{
  public class Cl2Rc_KickFromClan : MMO.Common.Operations.Cl2Rc_KickFromClan
  {
    public static Cl2Rc_KickFromClan.Handler SendRequest(
      Rc rc,
      int playerId,
      int clanId,
      Action<IOperationHandler, EOpRet> callback = null)
    {
      Cl2Rc_KickFromClan.Handler h = new Cl2Rc_KickFromClan.Handler(rc);
      h.Request.m_playerId = playerId;
      h.Request.m_clanId = clanId;
      rc.RequestOperation(EType.Cl2Rc_KickFromClan, h, callback, true);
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
        // Ids are compared against m_rc.AccountId, so kicking any other member leaves the local
        // ClanId and ClanInfo untouched; the response contents are not checked before this reset.
        if (this.Request.m_playerId == this.m_rc.AccountId)
        {
          this.m_rc.ClanId = -1;
          this.m_rc.ClanInfo = null;
        }
        return EOpRet.SUCCESS;
      }
    }
  }
}

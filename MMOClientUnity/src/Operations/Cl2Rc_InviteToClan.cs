/*
 * Invites a player into a clan by id through the server. OnStart records nothing locally, so the
 * outcome is seen only through the callback or the returned handler.
 */
using System;
using MMO.Common.Operations;
using MMO.Client.Unity.Reseption;
using MMO.Common;

namespace MMO.Client.Unity.Operations
{
    /// <summary>
    /// Запрос от клиента на приглашение игрока с ID в клан
    /// </summary>
    public class Cl2Rc_InviteToClan : MMO.Common.Operations.Cl2Rc_InviteToClan
    {
        public class Handler : MMO.Common.Operations.ClBaseOperationHandler<Cl2Rc_InviteToClan.Request, Cl2Rc_InviteToClan.Response>
        {
            Rc m_rc;

            public Handler(Rc rc)
                : base(new Cl2Rc_InviteToClan.Request(), new Cl2Rc_InviteToClan.Response())
            {
                m_rc = rc;
            }

            public override EOpRet OnStart()
            {
                return EOpRet.SUCCESS;
            }
        }

        public static Handler SendRequest(Rc rc, int userId, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);
            // userId is sent unchanged as m_playerId. No clan id is set here, and the request is
            // queued on rc right after.
            handler.Request.m_playerId = userId;
            rc.RequestOperation(EType.Cl2Rc_InviteToClan, handler, callback);
            return handler;
        } //SendRequest()
    }
}

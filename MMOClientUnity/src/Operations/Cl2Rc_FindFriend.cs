/*
 * Client side of the friend lookup. SendRequest builds a Handler with the friend's name in the
 * request and passes it to rc.RequestOperation without a reliability flag, unlike Login. It
 * returns the handler to the caller. Handler.OnStart reads nothing from the response and only
 * reports SUCCESS, so any result is left to the optional callback.
 */
using System;
using MMO.Common.Operations;
using MMO.Client.Unity.Reseption;
using MMO.Common;
using MMO.Common.NetData;

namespace MMO.Client.Unity.Operations
{
    /// <summary>
    /// Запрос от клиента информации о том, находится ли какой-либо из его друзей сейчас на сервере
    /// </summary>
    public class Cl2Rc_FindFriend : MMO.Common.Operations.Cl2Rc_FindFriend
    {
        public class Handler : MMO.Common.Operations.ClBaseOperationHandler<Cl2Rc_FindFriend.Request, Cl2Rc_FindFriend.Response>
        {
            Rc m_rc;

            public Handler(Rc rc)
                : base(new Cl2Rc_FindFriend.Request(), new Cl2Rc_FindFriend.Response())
            {
                m_rc = rc;
            }

            public override EOpRet OnStart()
            {
                return EOpRet.SUCCESS;
            }
        }

        public static Handler SendRequest(Rc rc, string strName, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);

            handler.Request.m_name = strName;

            rc.RequestOperation(EType.Cl2Rc_FindFriend, handler, callback);
            return handler;
        }
    }
}

/*
 * Requests information about a user by account id. OnStart stores nothing, so the data is read
 * from the returned handler's Response or through the callback.
 */
using System;
using MMO.Common.Operations;
using MMO.Client.Unity.Reseption;
using MMO.Common;

namespace MMO.Client.Unity.Operations
{
    /// <summary>
    /// Запрос информации о пользователе по его ID в базе
    /// </summary>
    public class Cl2Rc_GetUserInfo : MMO.Common.Operations.Cl2Rc_GetUserInfo
    {
        public class Handler : MMO.Common.Operations.ClBaseOperationHandler<Cl2Rc_GetUserInfo.Request, Cl2Rc_GetUserInfo.Response>
        {
            Rc m_rc;

            public Handler(Rc rc)
                : base(new Cl2Rc_GetUserInfo.Request(), new Cl2Rc_GetUserInfo.Response())
            {
                m_rc = rc;
            }

            public override EOpRet OnStart()
            {
                return EOpRet.SUCCESS;
            }
        }

        public static Handler SendRequest(Rc rc, int id, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);

            // The id is placed in m_accId as given, and no other request field is set.
            handler.Request.m_accId = id;

            rc.RequestOperation(EType.Cl2Rc_GetUserInfo, handler, callback);
            return handler;
        }
    }
}

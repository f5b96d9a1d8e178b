/*
 * Requests the open game rooms from the server without setting any request field. OnStart stores
 * nothing on Rc, so the room list is read from the handler's Response by whoever holds the handler
 * or receives the callback.
 */
using System;
using MMO.Common.Operations;
using MMO.Client.Unity.Reseption;
using MMO.Common;

namespace MMO.Client.Unity.Operations
{
    /// <summary>
    /// Запрос от клиента на листа доступных игровых комнат(без пароля)
    /// </summary>
    public class Cl2Rc_GetOpenGameRooms : MMO.Common.Operations.Cl2Rc_GetOpenGameRooms
    {
        public class Handler : MMO.Common.Operations.ClBaseOperationHandler<Cl2Rc_GetOpenGameRooms.Request, Cl2Rc_GetOpenGameRooms.Response>
        {
            Rc m_rc;

            public Handler(Rc rc)
                : base(new Cl2Rc_GetOpenGameRooms.Request(), new Cl2Rc_GetOpenGameRooms.Response())
            {
                m_rc = rc;
            }

            public override EOpRet OnStart()
            {
                return EOpRet.SUCCESS;
            }
        }

        /// <summary>
        /// No request fields are set. The handler is returned so the caller can read its Response.
        /// </summary>
        public static Handler SendRequest(Rc rc, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);

            rc.RequestOperation(EType.Cl2Rc_GetOpenGameRooms, handler, callback);
            return handler;
        }
    }
}

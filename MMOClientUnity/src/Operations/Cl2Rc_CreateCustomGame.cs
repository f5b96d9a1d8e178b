/*
 * Asks the server to create a custom game with a vehicle, a player limit, a region and a password.
 * The handler keeps no reference to Rc, and OnStart returns success without touching client state.
 */
using System;
using MMO.Common.Operations;
using MMO.Client.Unity.Reseption;
using MMO.Common;

namespace MMO.Client.Unity.Operations
{
    /// <summary>
    /// Запрос от клиента на создание пользовательской игры
    /// </summary>
    public class Cl2Rc_CreateCustomGame : MMO.Common.Operations.Cl2Rc_CreateCustomGame
    {
        public class Handler : MMO.Common.Operations.ClBaseOperationHandler<Cl2Rc_CreateCustomGame.Request, Cl2Rc_CreateCustomGame.Response>
        {
            public Handler(Rc rc)
                : base(new Cl2Rc_CreateCustomGame.Request(), new Cl2Rc_CreateCustomGame.Response())
            {
            }

            public override EOpRet OnStart()
            {
                return EOpRet.SUCCESS;
            }
        }

        /// <summary>
        /// Arguments are copied as given, so an empty or null password is forwarded unchanged. No
        /// check of maxPl or region is made here.
        /// </summary>
        public static Handler SendRequest(Rc rc, int vehicleId, int maxPl, string region, string passw, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);

            handler.Request.m_maxPlayers = maxPl;
            handler.Request.m_region = region;
            handler.Request.m_password = passw;
            handler.Request.m_vehicleId = vehicleId;

            rc.RequestOperation(EType.Cl2Rc_CreateCustomGame, handler, callback);
            return handler;
        }
    }
}

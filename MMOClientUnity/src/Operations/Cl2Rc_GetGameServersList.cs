/*
 * Fetches the list of game servers and rebuilds Rc.Instance.GameServers from it. Each
 * name-to-connection-string entry in the reply's m_servers dictionary becomes one GameServerInfo.
 */
using System;
using MMO.Common.Operations;
using MMO.Client.Unity.Reseption;
using MMO.Common;

namespace MMO.Client.Unity.Operations
{
    /// <summary>
    /// Запрос от клиента листа игровых серверов
    /// </summary>
    public class Cl2Rc_GetGameServersList : MMO.Common.Operations.Cl2Rc_GetGameServersList
    {
        public class Handler : MMO.Common.Operations.ClBaseOperationHandler<Cl2Rc_GetGameServersList.Request, Cl2Rc_GetGameServersList.Response>
        {
            Rc m_rc;

            public Handler(Rc rc)
                : base(new Cl2Rc_GetGameServersList.Request(), new Cl2Rc_GetGameServersList.Response())
            {
                m_rc = rc;
            }

            public override EOpRet OnStart()
            {
                // The list is cleared before it is filled, so each reply fully replaces the
                // previous one, and an empty reply leaves no servers.
                Rc.Instance.GameServers.Clear();
                foreach (string str in Response.m_servers.Keys)
                {
                    GameServerInfo info = new GameServerInfo();
                    info.name = str;
                    info.connectionString = Response.m_servers[str];
                    // Ping starts at -1 for every entry. Nothing in this operation measures it.
                    info.ping = -1;
                    Rc.Instance.GameServers.Add(info);
                }
                return EOpRet.SUCCESS;
            }
        }

        public static Handler SendRequest(Rc rc, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);

            rc.RequestOperation(EType.Cl2Rc_GetGameServersList, handler, callback);
            return handler;
        }
    }
}

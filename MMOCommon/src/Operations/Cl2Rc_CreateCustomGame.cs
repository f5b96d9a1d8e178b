/*
 * Defines the Cl2Rc_CreateCustomGame message pair. The request describes the game to create: the
 * maximum players, the minimum players needed to start, region, map, rules, password, reserved
 * parameters and a vehicle id. The response reports success and gives the game guid as a string.
 */
using System;
using Salar.Bois;

namespace MMO.Common.Operations
{
    public class Cl2Rc_CreateCustomGame : BaseOperation
    {
        public class Request : OperationData
        {
            public int m_maxPlayers;
            public int m_minPlayersToStart;
            public string m_region;
            public string m_map;
            public string m_rules;
            public string m_password;
            public string m_reservedParams;
            public int m_vehicleId;
        }

        public class Response : OperationData
        {
            public bool m_success;
            public String m_gameGuid;
        }

        public override EType OpType
        {
            get { return EType.Cl2Rc_CreateCustomGame; }
        }
    }
}

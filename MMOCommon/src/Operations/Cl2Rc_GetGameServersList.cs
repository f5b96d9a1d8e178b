/*
 * Defines the Cl2Rc_GetGameServersList message pair. The request is empty, and the response
 * carries the servers as a string-to-string dictionary.
 */
using System;
using System.Collections.Generic;
using Salar.Bois;

namespace MMO.Common.Operations
{
    public class Cl2Rc_GetGameServersList : BaseOperation
    {
        public class Request : OperationData
        {
        }

        public class Response : OperationData
        {
            public Dictionary<string, String> m_servers;
        }

        public override EType OpType
        {
            get { return EType.Cl2Rc_GetGameServersList; }
        }
    }
}

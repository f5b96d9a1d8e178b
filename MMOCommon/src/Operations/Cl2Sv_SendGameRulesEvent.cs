/*
 * Operation sending an event id plus string parameters as a key-value map, answered with a success
 * flag.
 */
using System.Collections.Generic;
namespace MMO.Common.Operations
{
    public class Cl2Sv_SendGameRulesEvent : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Sv_SendGameRulesEvent; }
        }
        public class Request : OperationData
        {
            public int m_eventId;
            public Dictionary<string, string> m_params;
        }
        public class Response : OperationData
        {
            public bool m_success;
        }
    }
}

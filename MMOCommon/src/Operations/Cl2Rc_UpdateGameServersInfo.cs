/*
 * Operation sending a map from string keys to integer values for game servers; the response is
 * empty.
 */
using System;
using System.Collections.Generic;
namespace MMO.Common.Operations
{
    public class Cl2Rc_UpdateGameServersInfo : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Rc_UpdateGameServersInfo; }
        }
        public class Request : OperationData
        {
            public Dictionary<string, Int32> m_serversInfo;
        }
        public class Response : OperationData
        {
        }
    }
}

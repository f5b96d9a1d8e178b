/*
 * Defines the Cl2Rc_FindFriend message pair. The request carries a name to search for, and the
 * response maps int keys to name strings.
 */
using System;
using System.Collections.Generic;
using Salar.Bois;

namespace MMO.Common.Operations
{
    public class Cl2Rc_FindFriend : BaseOperation
    {
        public class Request : OperationData
        {
            public string m_name;

        }

        public class Response : OperationData
        {
            public Dictionary<int, String> m_arNames;
        }

        public override EType OpType
        {
            get { return EType.Cl2Rc_FindFriend; }
        }
    }
}

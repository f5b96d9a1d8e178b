/*
 * Operation with an empty request and an empty response; only its EType code is sent.
 */
using MMO.Common.Mathv;

namespace MMO.Common.Operations
{
    public class Cl2Sv_TrySpawn : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Sv_TrySpawn; }
        }
        public class Request : OperationData
        {
        }
        public class Response : OperationData
        {
        }
    }
}

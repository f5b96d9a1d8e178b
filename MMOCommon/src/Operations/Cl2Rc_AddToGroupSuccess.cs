/*
 * Defines the message pair for Cl2Rc_AddToGroupSuccess: a request carrying one id, an empty
 * response, and the EType value that ties them to the operation.
 */
using Salar.Bois;

namespace MMO.Common.Operations
{
    public class Cl2Rc_AddToGroupSuccess : BaseOperation
    {
        public class Request : OperationData
        {
            public int m_id;

        }

        public class Response : OperationData
        {

        }

        public override EType OpType
        {
            get { return EType.Cl2Rc_AddToGroupSuccess; }
        }
    }
}

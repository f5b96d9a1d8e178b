/*
 * Operation whose request and response carry no fields, so only its EType code is sent.
 */
namespace MMO.Common.Operations
{
    public class Cl2Sv_Jump : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Sv_Jump; }
        }
        public class Request : OperationData
        {
        }
        public class Response : OperationData
        {
        }
    }
}

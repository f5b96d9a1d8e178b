/*
 * Declares the ExitWorld operation, whose nested request and response classes add no fields of
 * their own.
 */
namespace MMO.Common.Operations
{
    public class ExitWorld : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.ExitWorld; }
        }
        public class Request : OperationData
        {
        }
        public class Response : OperationData
        {
        }
    }
}

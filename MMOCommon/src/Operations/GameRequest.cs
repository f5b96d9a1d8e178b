/*
 * Declares the GameRequest operation: its request adds one integer vehicle id, and its response
 * adds no fields.
 */
namespace MMO.Common.Operations
{
    public class GameRequest : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.GameRequest; }
        }
        public class Request : OperationData
        {
            public int m_iVehicleId;
        }
        public class Response : OperationData
        {
        }
    }
}

/*
 * Operation asking to switch to a vehicle id, with primary and secondary colours as Vec4 values;
 * the response reports success.
 */
using MMO.Common.Mathv;

namespace MMO.Common.Operations
{
    public class Cl2Sv_TryChangeVehicle : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Sv_TryChangeVehicle; }
        }
        public class Request : OperationData
        {
            public int m_vehicleId;
            public Vec4 m_primaryColor;
            public Vec4 m_secondaryColor;
        }
        public class Response : OperationData
        {
            public bool m_success;
        }
    }
}

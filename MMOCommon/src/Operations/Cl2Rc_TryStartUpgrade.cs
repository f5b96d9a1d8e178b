/*
 * Operation starting an upgrade of a vehicle by upgrade type, with a check-status-only flag; the
 * response carries an error code, a time in seconds, a level, an item id, the type and golds.
 */
using System;
using MMO.DbProxy;
namespace MMO.Common.Operations
{
    public class Cl2Rc_TryStartUpgrade : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Rc_TryStartUpgrade; }
        }
        public class Request : OperationData
        {
            public Int32 m_vehicleId;
            public byte m_upgrateType;
            public bool m_checkStatusOnly;
        }
        public class Response : OperationData
        {
            public byte m_iErrorCode;
            public Int32 m_upgradeTimeSec;
            public Int32 m_upgradeLevel;
            public Int32 m_itemId;
            public byte m_upgradeType;
            public Int32 m_golds;
        }
    }
}

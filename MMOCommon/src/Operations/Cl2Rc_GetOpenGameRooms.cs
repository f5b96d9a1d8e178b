/*
 * Operation whose request is empty and whose response lists open game rooms as SGameRoomInfo
 * entries, under EType code Cl2Rc_GetOpenGameRooms.
 */
using System.Collections.Generic;
using MMO.DbProxy;
namespace MMO.Common.Operations
{
    public class Cl2Rc_GetOpenGameRooms : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Rc_GetOpenGameRooms; }
        }

        public class Request : OperationData
        {
        }

        public class Response : OperationData
        {
            public List<SGameRoomInfo> m_rooms;
        }
    }
}

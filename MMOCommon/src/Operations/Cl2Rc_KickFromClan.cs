/*
 * Operation naming both the player id and the clan id for a kick; the response carries no fields.
 */
using System;
namespace MMO.Common.Operations
{
    public class Cl2Rc_KickFromClan : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Rc_KickFromClan; }
        }
        public class Request : OperationData
        {
            public Int32 m_playerId;
            public Int32 m_clanId;
        }

        public class Response : OperationData
        {
        }
    }
}

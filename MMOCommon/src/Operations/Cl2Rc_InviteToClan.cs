/*
 * Operation sending the id of a player to invite to a clan; the response has no fields.
 */
using System;
namespace MMO.Common.Operations
{
    public class Cl2Rc_InviteToClan : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Rc_InviteToClan; }
        }
        public class Request : OperationData
        {
            public Int32 m_playerId;
        }

        public class Response : OperationData
        {
        }
    }
}

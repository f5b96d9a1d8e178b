/*
 * Operation sending one account id to add as a friend; the response is empty, so it carries no
 * success or failure.
 */
using System;
namespace MMO.Common.Operations
{
    public class Cl2Rc_TryAddFriend : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Rc_TryAddFriend; }
        }

        public class Request : OperationData
        {
            public Int32 m_id;
        }

        public class Response : OperationData
        {
        }
    }
}

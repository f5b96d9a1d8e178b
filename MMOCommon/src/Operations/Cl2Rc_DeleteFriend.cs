/*
 * Defines the Cl2Rc_DeleteFriend message pair. The request names a friend id, and the response
 * returns a success flag together with a friend id.
 */
using Salar.Bois;

namespace MMO.Common.Operations
{
    public class Cl2Rc_DeleteFriend : BaseOperation
    {

        public class Request : OperationData
        {
            public int m_friendId;
        }

        public class Response : OperationData
        {
            public bool m_success;
            public int m_friendId;
        }

        public override EType OpType
        {
            get { return EType.Cl2Rc_DeleteFriend; }
        }
    }
}

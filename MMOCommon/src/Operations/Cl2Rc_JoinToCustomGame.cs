/*
 * Operation that sends a game guid string and a password and gets back only whether joining
 * succeeded.
 */
namespace MMO.Common.Operations
{
    public class Cl2Rc_JoinToCustomGame : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Rc_JoinToCustomGame; }
        }
        public class Request : OperationData
        {
            public string m_guid;
            public string m_password;
        }

        public class Response : OperationData
        {
            public bool m_success;
        }
    }
}

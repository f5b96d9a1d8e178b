/*
 * Operation sending only a game token; the response carries no fields.
 */
namespace MMO.Common.Operations
{
    public class Sv2Rc_GameEnd : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Sv2Rc_GameEnd; }
        }
        public class Request : OperationData
        {
            public string m_gameToken;
        }
        public class Response : OperationData
        {
        }
    }
}

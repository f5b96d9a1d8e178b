/*
 * Operation sending a yes/no answer for a question identified by a guid string, like the one
 * Rc2Cl_QuestionTask carries; the response is empty.
 */
using MMO.DbProxy;

namespace MMO.Common.Operations
{
    public class Cl2Rc_ServerQuestionResult : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Rc_ServerQuestionResult; }
        }
        public class Request : OperationData
        {
            public string m_guid;
            public bool m_result;
        }
        public class Response : OperationData
        {
        }
    }
}

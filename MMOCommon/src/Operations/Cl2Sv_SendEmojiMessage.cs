/*
 * Operation sending one emoji string; the response carries no fields.
 */
using MMO.Common.Mathv;

namespace MMO.Common.Operations
{
    public class Cl2Sv_SendEmojiMessage : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Sv_SendEmojiMessage; }
        }
        public class Request : OperationData
        {
            public string m_emoji;
        }
        public class Response : OperationData
        {
        }
    }
}

/*
 * Defines the Cl2Rc_ChatMessage message pair. The request carries a type byte, a channel id, the
 * message text and a message id. The response is empty.
 */
using Salar.Bois;

namespace MMO.Common.Operations
{
    public class Cl2Rc_ChatMessage : BaseOperation
    {
        public class Request : OperationData
        {
            public byte m_type;
            public int m_iChannelId;
            public string m_message;
            public int m_iMessageId;
        }

        public class Response : OperationData
        {
        }

        public override EType OpType
        {
            get { return EType.Cl2Rc_ChatMessage; }
        }
    }
}

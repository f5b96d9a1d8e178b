/*
 * Defines the Cl2Rc_ChatState message pair. The request carries a chat channel id, a state byte
 * and a message id. The response is empty.
 */
using Salar.Bois;

namespace MMO.Common.Operations
{
    public class Cl2Rc_ChatState : BaseOperation
    {
        public class Request : OperationData
        {
            public int m_iChatChannelId;
            public byte m_state;
            public int m_iMessageId;
        }

        public class Response : OperationData
        {
        }

        public override EType OpType
        {
            get { return EType.Cl2Rc_ChatState; }
        }
    }
}

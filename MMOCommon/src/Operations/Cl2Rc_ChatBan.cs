/*
 * Defines the Cl2Rc_ChatBan message pair. The request names a channel, a user name, a message, an
 * hour count and an account id. The response carries no data.
 */
using Salar.Bois;

namespace MMO.Common.Operations
{
    public class Cl2Rc_ChatBan : BaseOperation
    {
        public class Request : OperationData
        {
            public int m_iChannelId;
            public string m_userName;
            public string m_message;
            public int m_iHours;
            public int m_iAccId;
        }

        public class Response : OperationData
        {
        }

        public override EType OpType
        {
            get { return EType.Cl2Rc_ChatBan; }
        }
    }
}

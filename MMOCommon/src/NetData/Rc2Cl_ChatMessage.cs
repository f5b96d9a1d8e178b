/*
 * Message data for one chat line: type, channel, sender name, account id, account type and VIP
 * byte, plus the text, a message id and an integer time.
 */
namespace MMO.Common.NetData
{
    public class Rc2Cl_ChatMessage : Data
    {
        public byte m_messageType;
        public int m_channelId;
        public string m_name;
        public string m_message;
        public int m_messageId;
        public int m_time;
        public int m_accountType;
        public int m_messagerAccId;
        public byte m_isVip;

        public override EDataType Type
        {
            get { return EDataType.Rc2Cl_ChatMessage; }
        }

        public Rc2Cl_ChatMessage()
            : this(0, 0, "", "", 0, 0, 0, 0, 0)
        { }

        /// <summary>
        /// The nine positional arguments map one to one onto the fields; the default has empty name
        /// and text strings and zero for everything else.
        /// </summary>
        public Rc2Cl_ChatMessage(byte type, int channel, string name, string message, int iMessageId, int time, int accType, int messagerAccId, byte vip)
        {
            m_messageType = type;
            m_channelId = channel;
            m_name = name;
            m_message = message;
            m_messageId = iMessageId;
            m_time = time;
            m_accountType = accType;
            m_messagerAccId = messagerAccId;
            m_isVip = vip;
        }
    }
}

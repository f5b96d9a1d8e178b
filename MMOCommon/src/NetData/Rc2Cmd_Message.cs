/*
 * Message data with a text message and a type byte; the default holds an empty string and type 0.
 */
namespace MMO.Common.NetData
{
    public class Rc2Cmd_Message : Data
    {
        public string m_message;
        public byte m_type;

        public override EDataType Type
        {
            get { return EDataType.Rc2Cmd_Message; }
        }

        public Rc2Cmd_Message()
            : this("", 0)
        {
        }

        public Rc2Cmd_Message(string strMessage, byte type)
        {
            m_message = strMessage;
            m_type = type;
        }
    }
}

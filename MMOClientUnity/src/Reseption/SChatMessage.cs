using MMO.Common.Operations;
using MMO.DbProxy;

namespace MMO.Client.Unity.Reseption
{
    /// <summary>
    /// One chat message in client application
    /// </summary>
    public struct SChatMessage
    {
        public int m_iAccId;                // user account id
        public int m_iChannelId;            // any channel id
        public string m_strName;            // player name which write message
        public string m_strMessage;         // message text
        public string m_strTime;            // messaqe time in string
        public int m_iMessageId;            // message id in DB
        public int m_iAccountType;          // account type
        public EChatMessageType m_eType;    // message type
        public bool m_isVip;
    }
}

/*
 * Message data updating one friend entry: the friend's id and name plus flags for being online and
 * being a friend.
 */
namespace MMO.Common.NetData
{
    public class Rc2Cl_ChangeFriendState : Data
    {
        public int m_friendId;
        public bool m_online;
        public bool m_friend;
        public string m_name;

        public override EDataType Type
        {
            get { return EDataType.Rc2Cl_ChangeFriendState; }
        }

        /// <summary>
        /// The default is id 0, both flags false and an empty name.
        /// </summary>
        public Rc2Cl_ChangeFriendState()
            : this(0, false, false, "")
        {}

        public Rc2Cl_ChangeFriendState(int friendId, bool bOnline, bool bFriend, string strName)
        {
            m_friendId = friendId;
            m_online = bOnline;
            m_friend = bFriend;
            m_name = strName;
        }
    }

}

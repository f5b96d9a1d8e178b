/*
 * Message data with the account id and name of a friend request's sender; the default holds id 0
 * and an empty, non-null name.
 */
namespace MMO.Common.NetData
{
    public class Rc2Cl_AddFriendRequest : Data
    {
        public int m_senderAccId;
        public string m_senderName;

        public override EDataType Type
        {
            get { return EDataType.Rc2Cl_AddFriendRequest; }
        }

        public Rc2Cl_AddFriendRequest()
            : this(0, "")
        {}

        public Rc2Cl_AddFriendRequest(int accId, string name)
        {
            m_senderAccId = accId;
            m_senderName = name;
        }
    }

} // namespace MMO.Common.NetData 

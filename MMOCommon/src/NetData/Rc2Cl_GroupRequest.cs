/*
 * Message data with the account id and name of a group request's sender; the default holds id 0
 * and an empty name.
 */
namespace MMO.Common.NetData
{
    public class Rc2Cl_GroupRequest : Data
    {
        public int m_accId;
        public string m_name;

        public override EDataType Type
        {
            get { return EDataType.Rc2Cl_GroupRequest; }
        }

        public Rc2Cl_GroupRequest()
            : this(0, "")
        {}

        public Rc2Cl_GroupRequest(int accId, string strName)
        {
            m_accId = accId;
            m_name = strName;
        }
    }
}

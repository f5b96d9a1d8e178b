/*
 * Message data with an account id, a name and a group command.
 */
namespace MMO.Common.NetData
{
    public class Rc2Cl_ChangeGroupState : Data
    {
        public int m_accId;
        public byte m_state;
        public string m_name;

        public override EDataType Type
        {
            get { return EDataType.Rc2Cl_ChangeGroupState; }
        }

        public Rc2Cl_ChangeGroupState()
            : this(0, EGroupStateCommand.eDELETE_GROUP, "")
        {}

        /// <summary>
        /// The EGroupStateCommand is stored as a byte, so its values must fit 0 to 255; the default
        /// uses eDELETE_GROUP.
        /// </summary>
        public Rc2Cl_ChangeGroupState(int accId, EGroupStateCommand eState, string strName)
        {
            m_accId = accId;
            m_state = (byte)eState;
            m_name = strName;
        }
    }
}

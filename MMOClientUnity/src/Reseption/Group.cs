/*
 * Tracks a party of up to four members in a fixed slot array and applies group-state events to it.
 * The constructor seats the given account in slot 0. ProcessRcEvent then adds, removes or flags
 * members by account id as events arrive. Empty slots are null, so readers of Members must skip
 * them.
 */
using MMO.Common.Mathv;
using MMO.Common.NetData;
 

namespace MMO.Client.Unity.Reseption
{
    public class Group
    {
        /// <summary>
        /// Returns the live array rather than a copy, so callers see slot changes at once,
        /// including null holes where members left.
        /// </summary>
        public MemberInfo[] Members { get { return m_arMembers; } }
        private MemberInfo[] m_arMembers = new MemberInfo[4];

        public Group(int iAccId, string strName)
        {
            m_arMembers[0] = new MemberInfo {accountId = iAccId, name = strName,};
        }




        public void ProcessRcEvent(MMO.Common.NetData.Rc2Cl_ChangeGroupState data)
        {
            var eCommand = (EGroupStateCommand)data.m_state;
            switch(eCommand)
            {
                case EGroupStateCommand.eADD_MEMBER:
                    {
                        // A new member takes the lowest null slot, so a hole left by a removal is
                        // refilled first. If all four slots are full, the event is ignored. No
                        // check is made for an account that is already present.
                        for (int i = 0; i < m_arMembers.Length; i++)
                        {
                            if (null == m_arMembers[i])
                            {
                                m_arMembers[i] = new MemberInfo { accountId = data.m_accId, name = data.m_name };
                                break;
                            }
                        }
                    }break;

                case EGroupStateCommand.eREMOVE_MEMBER:
                    {
                        // Removal nulls the slot without shifting the others, so the remaining
                        // members keep their indices.
                        for (int i = 0; i < m_arMembers.Length; i++)
                        {
                            if (null != m_arMembers[i] && m_arMembers[i].accountId == data.m_accId)
                            {
                                m_arMembers[i] = null;
                                break;
                            }
                        }
                    }break;

                // Ready and not-ready events for an account that is not in the group change
                // nothing.
                case EGroupStateCommand.eREADY:
                    {
                        for (int i = 0; i < m_arMembers.Length; i++)
                        {
                            if (null != m_arMembers[i] && m_arMembers[i].accountId == data.m_accId)
                            {
                                m_arMembers[i].ready = true;
                                break;
                            }
                        }
                    } break;

                case EGroupStateCommand.eNOT_READY:
                    {
                        for (int i = 0; i < m_arMembers.Length; i++)
                        {
                            if (null != m_arMembers[i] && m_arMembers[i].accountId == data.m_accId)
                            {
                                m_arMembers[i].ready = false;
                                break;
                            }
                        }
                    } break;
            }
        }



        public class MemberInfo
        {
            public int accountId;
            public string name;
            public bool ready;
        }

        

    }
}

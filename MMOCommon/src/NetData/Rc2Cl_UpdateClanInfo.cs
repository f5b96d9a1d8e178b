/*
 * Message data holding one clan id; the default constructor sets it to -1 rather than 0.
 */
namespace MMO.Common.NetData
{
    public class Rc2Cl_UpdateClanInfo : Data
    {
        public int m_clanId;

        public override EDataType Type
        {
            get { return EDataType.Rc2Cl_UpdateClanInfo; }
        }

        public Rc2Cl_UpdateClanInfo()
            : this(-1)
        {
        }

        public Rc2Cl_UpdateClanInfo(int clanId)
        {
            m_clanId = clanId;
        }
    }
}

/*
 * Message data for a reward: a token, the gold, money and xp amounts, and a reward type.
 */
namespace MMO.Common.NetData
{
    public class Rc2Cl_HaveReward : Data
    {
        public string m_token;
        public int m_gold;
        public int m_money;
        public int m_xp;
        public int m_type;

        public override EDataType Type
        {
            get { return EDataType.Rc2Cl_HaveReward; }
        }

        public Rc2Cl_HaveReward()
            : this("", 0, 0, 0, ERewardType.eGAME_RESULT)
        {
        }

        public Rc2Cl_HaveReward(string token, int gold, int money, int xp, ERewardType type)
        {
            m_token = token;
            m_gold = gold;
            m_money = money;
            m_xp = xp;
            // The ERewardType is stored as its int value; the default uses eGAME_RESULT.
            m_type = (int)type;
        }
    }
}

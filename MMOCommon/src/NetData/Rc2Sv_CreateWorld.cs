/*
 * Message data for a world built from a level name, with a token and a rules string; the default
 * sets all three to empty strings.
 */
namespace MMO.Common.NetData
{
    public class Rc2Sv_CreateWorld : Data
    {
        public string m_levelName;
        public string m_token;
        public string m_rules;
        
        public override EDataType Type
        {
            get { return EDataType.Rc2Sv_CreateWorld; }
        }

        public Rc2Sv_CreateWorld()
            : this("", "", "")
        {
        }

        public Rc2Sv_CreateWorld(string strLevelName, string strToken, string rules)
        {
            m_levelName = strLevelName;
            m_token = strToken;
            m_rules = rules;
        }
    }
}

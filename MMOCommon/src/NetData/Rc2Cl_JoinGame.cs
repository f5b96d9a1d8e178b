/*
 * Message data giving a client the host, token and level name needed to join a game; the default
 * sets all three to empty strings.
 */
namespace MMO.Common.NetData
{
    public class Rc2Cl_JoinGame : Data
    {
        public string m_host;
        public string m_token;
        public string m_levelName;

        public override EDataType Type
        {
            get { return EDataType.Rc2Cl_JoinGame; }
        }

        public Rc2Cl_JoinGame()
            : this("", "", "")
        {
        }

        public Rc2Cl_JoinGame(string host, string token, string levelname)
        {
            m_host = host;
            m_token = token;
            m_levelName = levelname;

        }
    }
}

/*
 * Message data for the end of a match: the winning team id plus dictionaries mapping ids to the
 * gold, kills, deaths, xp and clan respect to add.
 */
namespace MMO.Common.NetData
{

    public class GameEnd : Data
    {
        public int m_iWinnerTeamId;
        public System.Collections.Generic.Dictionary<int, int> m_arAddGolds;   // каждой tankId сколько добавлять золота
        public System.Collections.Generic.Dictionary<int, int> m_arKills;      // каждой tankId сколько было убитых врагов
        public System.Collections.Generic.Dictionary<int, int> m_arDeath;      // какой tankId сколько убивали
        public System.Collections.Generic.Dictionary<int, int> m_arXp;         // каждой tankId сколько добавлять
        public System.Collections.Generic.Dictionary<int, int> m_clan2RespectAdd;       // сколько добавить уважения клану

        /// <summary>
        /// Fixed tag returned by every instance, identifying this message kind as
        /// EDataType.GameEnd.
        /// </summary>
        public override EDataType Type
        {
            get { return EDataType.GameEnd; }
        }

        /// <summary>
        /// The default instance has team 0 and every dictionary null, so readers must check each
        /// table for null before enumerating it.
        /// </summary>
        public GameEnd()
            : this(0, null, null, null, null, null)
        {
        }

        public GameEnd(int iWinnerTeam, System.Collections.Generic.Dictionary<int, int> golds, System.Collections.Generic.Dictionary<int, int> kills, System.Collections.Generic.Dictionary<int, int> death, 
            System.Collections.Generic.Dictionary<int, int> xp, System.Collections.Generic.Dictionary<int, int> respect)
        {
            m_iWinnerTeamId = iWinnerTeam;
            m_arAddGolds = golds;
            m_arKills = kills;
            m_arDeath = death;
            m_arXp = xp;
            m_clan2RespectAdd = respect;
        }
    }

} 

/*
 * Message with one player's match outcome: kills, finishing place, and the gold, money and
 * experience added; Sv2Rc_PlayerGameResult carries the same values.
 */
using System;
namespace MMO.Common.NetData
{
    public class PlayerGameResult : Data
    {
        public override EDataType Type { get { return EDataType.PlayerGameResult; } }
        public Int32 m_kills;
        public Int32 m_addGolds;
        public Int32 m_addMoney;
        public Int32 m_addXp;
        public Int32 m_place;
        public PlayerGameResult()
            : this(0, 0, 0, 0, 0)
        { }
        public PlayerGameResult(int kills, int golds, int money, int xp, int place)
        {
            m_kills = kills;
            m_addGolds = golds;
            m_addMoney = money;
            m_addXp = xp;
            m_place = place;
        }
    }
}

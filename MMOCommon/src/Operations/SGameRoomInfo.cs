/*
 * Describes one game room for a listing: its guid, name, map, region, current player count, player
 * limit and a private flag.
 */
using System;

namespace MMO.Common.Operations
{
    [Serializable]
    public class SGameRoomInfo
    {
        public String m_guid;
        public String m_name;
        public String m_map;
        public String m_region;
        public int m_player;
        public int m_maxPlayer;
        public Boolean m_isPrivate;
    }
}

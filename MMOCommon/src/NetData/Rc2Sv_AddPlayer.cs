/*
 * Message data describing a player to add to a game: account, tokens, name, vehicle and its stats,
 * xp, team, VIP flag and clan.
 */
namespace MMO.Common.NetData
{
    public class Rc2Sv_AddPlayer : Data
    {
        public int m_accountId;
        public string m_token;
        public int m_vehicleId;
        public string m_name;
        public string m_gameToken;
        public int m_xp;
        public int m_teamId;
        public int m_vehicleHardness;
        public int m_vehicleAttackSpeed;
        public int m_vehicleSpeed;
        public int m_vehicleDamage;
        public int m_isVip;
        public int m_clanId;

        public override EDataType Type
        {
            get { return EDataType.Rc2Sv_AddPlayer; }
        }

        /// <summary>
        /// The default is all zeros and empty strings except clanId, which is -1.
        /// </summary>
        public Rc2Sv_AddPlayer()
            : this(0, "", 0, "", "", 0, 0, 0, 0, 0, 0, 0, -1)
        {
        }

        /// <summary>
        /// Thirteen positional parameters; the stats come in the order hardness, attack speed,
        /// speed, damage, which differs from the assignment order below, so keep callers aligned
        /// with this parameter list.
        /// </summary>
        public Rc2Sv_AddPlayer(
            int accountId, 
            string token, 
            int vehicleId, 
            string name,
            string gameToken, 
            int xp, 
            int teamId, 
            int hardness, 
            int attackspeed, 
            int speed, 
            int damage,
            int isVip,
            int clanId
            )
        {
            m_accountId = accountId;
            m_token = token;
            m_vehicleId = vehicleId;
            m_name = name;
            m_gameToken = gameToken;
            m_xp = xp;
            m_teamId = teamId;
            m_vehicleHardness = hardness;
            m_vehicleAttackSpeed = attackspeed;
            m_vehicleDamage = damage;
            m_vehicleSpeed = speed;
            m_isVip = isVip;
            m_clanId = clanId;
        }
    }
}

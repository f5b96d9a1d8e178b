/*
 * Plain data record for one game server: name, connection string and ping.
 */
namespace MMO.Client.Unity.Reseption
{
    public class GameServerInfo
    {
        public string name;
        public string connectionString;
        public int ping;
    }
}

/*
 * Collects the keys and event ids for the CTF rules: a spawn delay key, item property keys for
 * team, kills and deaths, four EEvents values and one EClientEvents value.
 */
namespace MMO.Common.World.Rules
{
    public class CTF
    {
        public static readonly string SpawnDelay = "spawnDelay";

        public static readonly string Property_ItemTeam = "team";
        public static readonly string Property_ItemKills = "kills";
        public static readonly string Property_ItemDeads = "deads";



        public enum EEvents
        {
            ON_KILL,
            ON_SYNCH_TIMER,
            ON_START_GAME,
            ON_SYNCH_ALIVE,
        }

        public enum EClientEvents
        {
            ON_JUMP_FROM_AIRPLANE,
        }
    }
}

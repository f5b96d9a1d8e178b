/*
 * Collects the keys for the Domination rules: spawn delay, both team scores and the maximum score.
 * It also holds the kill and point-switch events.
 */
namespace MMO.Common.World.Rules
{
    public class Domination
    {
        public static readonly string SpawnDelay = "spawnDelay";

        public static readonly string ScoreTeam1 = "scoreTeam1";
        public static readonly string ScoreTeam2 = "scoreTeam2";
        public static readonly string MaxScore = "maxScore";

        public enum EEvents
        {
            ON_KILL,
            ON_SWITCH_POINT,
        }
    }
}

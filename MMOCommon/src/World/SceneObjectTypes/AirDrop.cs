/*
 * Activation rules and an air-drop spawn event enum, each starting at 0.
 */
using MMO.Common.Mathv;

namespace MMO.Common.World.SceneObjectTypes
{
    public enum EActivationRule
    {
        ANY = 0,
        PLAYERS
    }

    public static class AirDropSpawn
    {
        public enum Events
        {
            ON_DROP = 0
        }
    }
}

/*
 * Marks a player spawn location in the scene, tagged with a synchronized team id.
 */
using MMO.Common.World;
using SceneObjectTypes = MMO.Common.World.SceneObjectTypes;

namespace MMO.Client.Unity.World.Objects
{
    public class PlayerSpawnPoint : SceneObjectWrapper
    {
        [SceneObjectTypes.SynchProperty]
        public int teamId;
    }
}

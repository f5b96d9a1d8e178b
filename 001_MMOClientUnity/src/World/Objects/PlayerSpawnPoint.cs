using MMO.Common.World;

namespace MMO.Client.Unity.World.Objects
{
    public class PlayerSpawnPoint : SceneObjectWrapper
    {
        [SceneObjectTypes.SynchProperty]
        public int teamId;
    }
}

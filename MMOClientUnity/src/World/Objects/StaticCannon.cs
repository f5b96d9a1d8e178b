/*
 * Stationary team gun whose team, radius, weapon and vehicle ids and bullet spawn offsets are
 * synchronized fields, exported by ToSerialize and settable by name through SetProperty.
 */
using MMO.Common.World;
using SceneObjectTypes = MMO.Common.World.SceneObjectTypes;

namespace MMO.Client.Unity.World.Objects
{
    public class StaticCannon : SceneObjectWrapper
    {
        [SceneObjectTypes.SynchProperty]
        public int teamId;
        [SceneObjectTypes.SynchProperty]
        public float radius;
        [SceneObjectTypes.SynchProperty]
        public int weaponId;
        [SceneObjectTypes.SynchProperty]
        public int vehicleId;
        [SceneObjectTypes.SynchProperty]
        public float bulletSpawnOffsetX;
        [SceneObjectTypes.SynchProperty]
        public float bulletSpawnOffsetY;
    }
}

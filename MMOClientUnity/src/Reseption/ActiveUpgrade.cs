/*
 * Plain data describing one upgrade on a vehicle: the item, the upgrade type and level, plus two
 * timing values.
 */
using MMO.Common.Operations;

namespace MMO.Client.Unity.Reseption
{
    public class ActiveUpgrade
    {
        public int VehicleId { get; set; }
        public int ItemId { get; set; }
        public EUpgradeType  UpgradeType { get; set; }
        public int Level { get; set; }
        public int TimeDiff { get; set; }
        public float ResponceTime { get; set; }
    }
}

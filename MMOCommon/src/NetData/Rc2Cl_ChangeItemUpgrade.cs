/*
 * Message data with a vehicle id and one byte-sized upgrade level each for tower, gun, armor,
 * engine and track.
 */
namespace MMO.Common.NetData
{
    public class Rc2Cl_ChangeItemUpgrade : Data
    {
        public int m_vehicleId;
        public byte m_upgradeTower;
        public byte m_upgradeGun;
        public byte m_upgradeArmor;
        public byte m_upgradeEngine;
        public byte m_upgradeTrack;

        public override EDataType Type
        {
            get { return EDataType.Rc2Cl_ChangeItemUpgrade; }
        }

        public Rc2Cl_ChangeItemUpgrade()
            : this(0, 0, 0, 0, 0, 0)
        { }

        /// <summary>
        /// Arguments are positional in the order tower, gun, armor, engine, track; the default sets
        /// the id and all levels to zero.
        /// </summary>
        public Rc2Cl_ChangeItemUpgrade(int vehicleId, byte tower, byte gun, byte armor, byte engine, byte track)
        {
            m_vehicleId = vehicleId;
            m_upgradeTower = tower;
            m_upgradeGun = gun;
            m_upgradeArmor = armor;
            m_upgradeEngine = engine;
            m_upgradeTrack = track;
        }
    }
}

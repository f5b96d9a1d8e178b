/*
 * Plain record of a state byte plus item, caster, weapon, slot and target ids; it has no Data base
 * or type tag.
 */
namespace MMO.Common.NetData
{
    public class ItemReplicationSnapshot
    {
        public byte m_state;    
        public int m_id;        
        public int m_casterId;  //vehicle id of caster
        public int m_weaponId;
        public int m_slotId;
        public int m_targetId;

        public ItemReplicationSnapshot()
        {
        }
    }

} /* namespace MMO.Common.NetData */

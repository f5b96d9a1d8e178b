/*
 * Operation sending a weapon id and a slot id, with the slot as int rather than byte here; the
 * response is empty.
 */
namespace MMO.Common.Operations
{
    public class Cl2Sv_EquipWeapon : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Sv_EquipWeapon; }
        }
        public class Request : OperationData
        {
            public int m_weaponId;
            public int m_slotId;
        }
        public class Response : OperationData
        {
        }
    }
}

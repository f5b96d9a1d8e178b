/*
 * Operation sending a weapon id, a slot id and a state byte; the ItemWeaponChangeState message
 * carries the same slot and state pair. The response is empty.
 */
using MMO.DbProxy;

namespace MMO.Common.Operations
{
    /// <summary>
    /// Пользователь поменял состояние оружия в слоте ( Активный/Пассивный)
    /// </summary>
    public class Cl2Sv_ChangeWeaponState : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Sv_ChangeWeaponState; }
        }
        public class Request : OperationData
        {
            public int m_weaponId;
            public byte m_slotId;
            public byte m_state;
        }
        public class Response : OperationData
        {
        }
    }
}

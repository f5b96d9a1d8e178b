/*
 * Operation that requests a weapon by id; the response carries a success flag, golds and money
 * amounts, an item id and the weapon id, the same shape as Cl2Rc_TryBuyCustomItem.
 */
using System;
using MMO.DbProxy;

namespace MMO.Common.Operations
{
    public class Cl2Rc_TryBuyWeapon : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Rc_TryBuyWeapon; }
        }
        public class Request : OperationData
        {
            public int m_weaponId;
        }
        public class Response : OperationData
        {
            public bool m_success;
            public Int32 m_golds;
            public Int32 m_money;
            public Int32 m_itemId;
            public Int32 m_weaponId;
        }
    }
}

/*
 * Operation asking an item, by id and type byte, to pick up a weapon item into a 16-bit slot; the
 * response is one success flag.
 */
using System;
namespace MMO.Common.Operations
{
    public class TryPickUp : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.TryPickUp; }
        }
        public class Request : OperationData
        {
            public int m_itemId;
            public byte m_itemType;
            public int m_weaponItemId;
            public UInt16 m_weaponSlotId;
        }
        public class Response : OperationData
        {
            public bool m_bSuccess;
        }
    }
}

/*
 * Declares the GetProperties operation: the request names an item by id, byte type and revision
 * number, and the response carries one success flag.
 */
using System;

namespace MMO.Common.Operations
{
    public class GetProperties : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.GetProperties; }
        }
        public class Request : OperationData
        {
            public int m_itemId;
            public byte m_itemType;
            public Int32 m_revision;
        }

        public class Response : OperationData
        {
            public bool m_bSuccess;
        }
    }
}

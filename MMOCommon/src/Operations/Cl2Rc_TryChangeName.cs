/*
 * Operation sending a requested name; the response gives only a byte error code, unlike
 * Cl2Rc_TryCreateClan, which names its codes in ErrCode.
 */
using System;
using MMO.DbProxy;
namespace MMO.Common.Operations
{
    public class Cl2Rc_TryChangeName : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Rc_TryChangeName; }
        }
        public class Request : OperationData
        {
            public string m_name;
        }

        public class Response : OperationData
        {
            public Byte m_iErrorCode;
        }
    }
}

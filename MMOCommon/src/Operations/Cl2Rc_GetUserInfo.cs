/*
 * Operation that asks for an account by id and returns its id, name, experience, an online flag
 * and an integer m_onlineDateH.
 */
using System;
namespace MMO.Common.Operations
{
    public class Cl2Rc_GetUserInfo : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Rc_GetUserInfo; }
        }
        public class Request : OperationData
        {
            public Int32 m_accId;
        }
        public class Response : OperationData
        {
            public Int32 m_id;
            public string m_name;
            public Int32 m_xp;
            public bool m_online;
            public Int32 m_onlineDateH;
        }
    }
}

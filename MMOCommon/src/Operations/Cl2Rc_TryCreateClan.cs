/*
 * Operation requesting a clan by full name and short name, answered with a result byte and a clan
 * id.
 */
namespace MMO.Common.Operations
{
    public class Cl2Rc_TryCreateClan : BaseOperation
    {
        /// <summary>
        /// The enum is byte-backed so each value fits m_retCode; OK is 0 and the rest count up from
        /// 1, so USER_NOT_VIP is 6.
        /// </summary>
        public enum ErrCode : byte
        {
            OK = 0,
            UNKNOWN_ERR,
            INVALID_NAME,
            INVALID_SHORT_NAME,
            DUBLICATE_NAME,
            DUBLICATE_SHORT_NAME,
            USER_NOT_VIP,
        }
        public override EType OpType
        {
            get { return EType.Cl2Rc_TryCreateClan; }
        }
        public class Request : OperationData
        {
            public string m_name;
            public string m_shortName;
        }
        public class Response : OperationData
        {
            public byte m_retCode;
            public int m_clanId;
        }
    }
}

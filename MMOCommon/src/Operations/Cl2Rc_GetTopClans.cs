/*
 * Operation with an empty request whose response lists clans, each as a CashItem with id, name,
 * member count and score.
 */
using System;
using System.Collections.Generic;
namespace MMO.Common.Operations
{
    public class Cl2Rc_GetTopClans : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Rc_GetTopClans; }
        }

        /// <summary>
        /// CashItem is the per-clan row of the response list.
        /// </summary>
        [Serializable]
        public class CashItem
        {
            public Int32 m_id;
            public String m_name;
            public Int32 m_members;
            public Int32 m_score;
        }
        public class Request : OperationData
        {
        }

        public class Response : OperationData
        {
            public List<CashItem> m_clans;
        }
    }
}

/*
 * Defines the Cl2Rc_GetClanInfo message pair. The request names a clan id. The response carries
 * the clan's name, short name, info text, score, leader id, chat channel id, VIP flag and a list
 * of members.
 */
using System;
using System.Collections.Generic;
using Salar.Bois;

namespace MMO.Common.Operations
{
    public class Cl2Rc_GetClanInfo : BaseOperation
    {
        /// <summary>
        /// One entry in the response's member list: an id, a name and a DateTime online value.
        /// </summary>
        public class MemberInfo
        {
            public int m_id;
            public string m_name;
            public DateTime m_onlineUtf;
        }

        public class Request : OperationData
        {
            public int m_clanId;
        }

        public class Response : OperationData
        {
            public String m_name;
            public String m_shortName;
            public String m_clanInfo;
            public int m_score;
            public int m_leaderId;
            public int m_clanChatChannelId;
            public List<MemberInfo> m_members;
            public bool m_vipClan;
        }

        public override EType OpType
        {
            get { return EType.Cl2Rc_GetClanInfo; }
        }
    }
}

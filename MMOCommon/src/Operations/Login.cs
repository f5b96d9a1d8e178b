/*
 * Defines the login exchange and the per-vehicle record it returns. The request carries an access
 * guid, a data version and protocol strings. The response carries the account id, a connection
 * token, money and golds, the name, vehicles keyed by int with one SItemInfo each, friends and
 * their state bytes, and account timing values.
 */
using System;
using System.Collections.Generic;
namespace MMO.Common.Operations
{
    /// <summary>
    /// Upgrade levels are signed bytes, so each fits -128 to 127.
    /// </summary>
    [Serializable]
    public class SItemInfo
    {
        public Int32 m_vehicleId;
        public SByte m_upgradeArmor;
        public SByte m_upgradeTower;
        public SByte m_upgradeGun;
        public SByte m_upgradeTrack;
        public SByte m_upgradeEngine;
        public Int32 m_weaponId;
        public Int32 m_customItemId;
    }
    public class Login : BaseOperation
    {
        public static readonly string PROTOCOL_ID = "3010";

        public override EType OpType
        {
            get { return EType.Login; }
        }
        public class Request : OperationData
        {
            public string m_accessGuid;
            public string m_dataVersion;
            /// <summary>
            /// Set from PROTOCOL_ID when a request is constructed, so each new request carries that
            /// string unless it is changed.
            /// </summary>
            public string m_protocol = PROTOCOL_ID;
            public string m_reserved = "";
        }

        public class Response : OperationData
        {
            public ELoginType m_eLoginType;
            public Int32 m_iAccontId;
            public string m_strConnectionToken;
            public Int32 m_iMoney;
            public Int32 m_iGolds;
            public string m_strUserName;
            public Dictionary<int, SItemInfo> m_vehicles;
            public Dictionary<int, string> m_friends;
            public Dictionary<int, byte> m_friendsStates;
            public Int32 m_xp;
            public Int32 m_iAccountType;
            public Int32 m_iChatBannedMinutesTime;
            public Int32 m_iSelectedVechicleId;
            public Int32 m_iAccontCreateSecondsTime;
            public Int32 m_vipEndSecondsTime;
            public Int32 m_clanId;
        }
    }
}

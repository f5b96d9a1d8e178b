/*
 * Operation describing one AI action for an item: a type byte, a target point and a from point.
 */
using System;
namespace MMO.Common.Operations
{
    public class Cl2Sv_AiRequest : BaseOperation
    {
        /// <summary>
        /// Values run from 0 to 3 in order, eATTACK through eEXPLOSION, and fit the byte m_type
        /// field.
        /// </summary>
        public enum EAiReqType : byte
        {
            eATTACK,
            eMOVE,
            eALT_ATTACK,
            eEXPLOSION
        }

        public override EType OpType
        {
            get { return EType.Cl2Sv_AiRequest; }
        }
        public class Request : OperationData
        {
            public Int32 m_itemId;
            public byte m_type;
            public float m_x;
            public float m_y;
            public float m_z;
            public float m_fromX;
            public float m_fromY;
            public float m_fromZ;
        }
        public class Response : OperationData
        {
        }
    }
}

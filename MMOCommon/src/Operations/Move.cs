/*
 * Operation carrying movement input: a move power packed into a signed byte, a rotation value and
 * a position.
 */
using System;
using MMO.Common.Mathv;

namespace MMO.Common.Operations
{
    public class Move : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Move; }
        }
        public class Request : OperationData
        {
            public SByte m_movePower;   // Packed
            public Single m_rotation;

            /// <summary>
            /// Reads and writes go through Flt.UnPackSByte and PackSByte, so the stored value keeps
            /// only one signed byte of precision, not a full float.
            /// </summary>
            public Single MovePower
            {
                get { return Flt.UnPackSByte(m_movePower); }
                set { m_movePower = value.PackSByte(); }
            }

            public Single RotationPower
            {
                get { return m_rotation; }
                set { m_rotation = value; }
            }
            public Vec3 m_pos; 
        }
        public class Response : OperationData
        {
        }
    }
}

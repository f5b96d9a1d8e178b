/*
 * Message holding one instance id; the parameterless constructor, used by EventDataReader's type
 * scan, sets it to 0.
 */
using System;

namespace MMO.Common.NetData
{
    public class DestroyInteractor : Data
    {
        public override EDataType Type { get { return EDataType.DestroyInteractor; } }
        public DestroyInteractor()
        :this(0)
        {
        }

        public DestroyInteractor(Int32 instanceId)
        {
            m_instanceId = instanceId;
        }
        public Int32 m_instanceId;
    }
}

/*
 * Message payload naming an interactor id, an instance id and a list of object ids, registered
 * with EventDataReader under its Type.
 */
using System;
using System.Collections.Generic;

namespace MMO.Common.NetData
{
    public class CreateInteractor : Data
    {
        public override EDataType Type { get { return EDataType.CreateInteractor; } }

        public Int32 m_interactorId;
        public Int32 m_instanceId;
        public List<Int32> m_objects;

        /// <summary>
        /// EventDataReader's registry scan needs this constructor; it leaves m_objects an empty
        /// list, not null.
        /// </summary>
        public CreateInteractor()
            :this(0, 0, new List<Int32>())
        {
            
        }

        public CreateInteractor(Int32 interactorId, Int32 instanceId, List<Int32> objects)
        {
            m_interactorId = interactorId;
            m_instanceId = instanceId;
            m_objects = objects;
        }
    }
}

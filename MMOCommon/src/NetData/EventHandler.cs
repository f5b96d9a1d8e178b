/*
 * Pairs a callback with message type T: the Data setter casts the decoded message to T, and Exec
 * hands it to the callback, always returning true.
 */
using System;
using Salar.Bois;


namespace MMO.Common.NetData
{
    public class EventHandler<T> : IEventHandler where T: EventDataReader
    {
        public T m_data;
        public Action<T> m_handler;
        public EventDataReader Data { get { return m_data; } set { m_data = (T)value; } }

        public EventHandler(Action<T> hl)
        {
            m_handler = hl;
        }

        public bool Exec()
        {
            m_handler.Invoke(m_data);
            return true;
        }
    }
}

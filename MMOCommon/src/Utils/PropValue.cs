/*
 * Wraps a value and passes the new value to every added listener on each assignment, even when the
 * value has not changed.
 */
using System;

namespace MMO.Common.Utils
{
    public class PropValue<T>
    {
        private T m_value;
        private Action<T> m_listeners;

        public T Value
        {
            get => m_value;
            set
            {
                m_value = value;
                m_listeners?.Invoke(m_value);
            }
        }

        public void AddListener(Action<T> action)
        {
            m_listeners += action;
        }

        /// <summary>
        /// When bInitCall is true, only the listener just added is called at once with the current
        /// value; the other listeners are not called.
        /// </summary>
        public void AddListener(Action<T> action, bool bInitCall)
        {
            AddListener(action);
            if (bInitCall)
                action.Invoke(Value);
        }

        public void RemoveListener(Action<T> action)
        {
            m_listeners -= action;
        }   
    }
}

/*
 * Wraps a named value and notifies listeners with its name and new value, but only when an
 * assignment changes the value according to Equals. SetValue lets untyped callers assign through a
 * cast. SynchPropertyAttribute is a marker that can be applied only to fields.
 */
using System;
using System.Xml.Serialization;

namespace MMO.Common.World.SceneObjectTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SynchPropertyAttribute : Attribute { }

    public class Property<T> : IProperty
    {
        private T m_value;
        private Action<string, T> m_listeners;

        public String Name { get; private set; }

        public T Value
        {
            get => m_value;
            set
            {
                // The static Equals accepts null on either side, so assigning null over null
                // returns early without notifying.
                if (Equals(m_value, value))
                    return;
                m_value = value;
                if (m_listeners != null)
                    m_listeners.Invoke(Name, m_value);
            }
        }

        public void SetValue(object val)
        {
            // Throws InvalidCastException when val is not a T. For a value type T, null throws as
            // well.
            Value = (T)val;
        }

        public void AddListener(Action<string, T> action)
        {
            m_listeners += action;
        }

        public void AddListener(Action<string,T> action, bool bInitCall)
        {
            AddListener(action);
            if (bInitCall)
                action.Invoke(Name, Value);

        }

        public void RemoveListener(Action<string, T> action)
        {
            m_listeners -= action;
        }

        public Property(string strName, T val = default(T))
        {
            Name = strName;
            // No listener can be attached yet, so this only stores val.
            Value = val;
        }
    }
}

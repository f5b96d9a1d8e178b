namespace Sql2Cs
{
    /// <summary>
    /// A table column value that may be null. The public fields are what the serializer writes.
    /// </summary>
    public class Variant<T>
    {
        public T m_value;
        public bool m_isNull;

        public T Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public Variant()
            : this(default(T), true)
        { }

        public Variant(T value)
            : this(value, false)
        { }

        public Variant(T value, bool isNull)
        {
            m_value = value;
            m_isNull = isNull;
        }
    }
}

/*
 * Builds one name-to-type registry per type argument T. It registers each class in T's assembly
 * that carries RegInFactoryAttribute with FactoryType equal to T, keyed by its short class name.
 * Produce then creates an instance of a registered class from that name.
 */
using System;
using System.Collections.Generic;

namespace MMO.Common.Utils
{
    [AttributeUsage(AttributeTargets.Class)]
    public class RegInFactoryAttribute : Attribute
    {
        public Type FactoryType { get; set; }
        public RegInFactoryAttribute(Type factoryType)
        {
            FactoryType = factoryType;
        }
    }

    public class ObjectsFactory<T>
    {
        static Dictionary<string, Type> m_arName2Type;

        /// <summary>
        /// Runs once for each closed ObjectsFactory&lt;T&gt; and scans only the assembly that
        /// declares T. Two matching classes with the same short name make Add throw, and the type
        /// initializer then fails.
        /// </summary>
        static ObjectsFactory()
        {
            m_arName2Type = new Dictionary<string, Type>();

            Type[] arTypes = typeof(T).Assembly.GetTypes();
            foreach (var t in arTypes)
            {
                if (Attribute.IsDefined(t, typeof(RegInFactoryAttribute)))
                {
                    var attr = Attribute.GetCustomAttribute(t, typeof(RegInFactoryAttribute)) as RegInFactoryAttribute;
                    if (attr.FactoryType == typeof(T))
                        m_arName2Type.Add(t.Name, t);
                }
            }
        }

        public static Type Find(string strTypeName)
        {
            if (!m_arName2Type.ContainsKey(strTypeName))
                return null;
            return m_arName2Type[strTypeName];
        }

        /// <summary>
        /// An unknown name returns default(T). A registered type needs a public parameterless
        /// constructor.
        /// </summary>
        public static T Produce(string strTypeName)
        {
            Type type = Find(strTypeName);
            if (type == null)
                return default(T);

            return (T)Activator.CreateInstance(type);
        }

    }
}

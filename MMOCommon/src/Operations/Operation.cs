/*
 * Converts operation messages to and from a network dictionary. To serializes the object with a
 * Bois serializer into a byte array stored under key 0, and From deserializes key 0 back into the
 * object's runtime type. BaseOperation supplies default operation members: a settable operations
 * manager, the default EType and no handler.
 */
using Salar.Bois;
using System;
using System.Collections.Generic;
using System.IO;

namespace MMO.Common.Operations
{
    public class OperationData
    {
        /// <summary>
        /// Uses the serializer cached for the type in s_serializers when one exists; otherwise it
        /// creates a new one initialized for that single type.
        /// </summary>
        public BoisSerializer GetSerializer(Type type)
        {
            BoisSerializer res = null;
            if (!s_serializers.TryGetValue(type, out res))
            {
                res = new BoisSerializer();
                res.Initialize(new Type[] { type });
            }
            return res;
        }

        public Dictionary<byte, object> To()
        {
            var dic = new Dictionary<byte, object>();
            using (var ms = new MemoryStream())
            {
                ms.SetLength(0);
                GetSerializer(GetType()).Serialize(this, GetType(), ms);
                dic.Add(0, ms.ToArray());
            }
            return dic;
        }

        /// <summary>
        /// Uses this instance only for its runtime type, and the deserialized object is what is
        /// returned. A missing key 0 throws KeyNotFoundException.
        /// </summary>
        public OperationData From(Dictionary<byte, object> netData)
        {
            byte[] buff = netData[0] as byte[];
            Type type = GetType();
            return (OperationData)GetSerializer(type).Deserialize(buff, type, 0, buff.Length);
        }

        protected static Dictionary<Type, BoisSerializer> s_serializers = new Dictionary<Type, BoisSerializer>();
    }

    public class BaseOperation : IOperation, IDisposable
    {
        private IOperationsManager m_operationManager;

        public IOperationsManager OpManager {
            get
            {
                return m_operationManager;
            }
            set
            {
                m_operationManager = value;
            }
            }

        public virtual EType OpType
        {
            get
            {
                return default(EType);
            }
        }

        public virtual IOperationHandler CreateHandler()
        {
            return null;
        }

        public virtual void Dispose()
        {
        }
    }
}

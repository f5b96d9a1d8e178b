/*
 * Turns event payloads into typed message objects and back. A static constructor finds every
 * subclass of Data in Data's assembly, creates one instance of each to read its Type, and maps
 * that byte to the class. To serializes a message into a dictionary with the bytes under key 0,
 * and From reverses it: it looks up the class for an event id and deserializes with a serializer
 * cached per id. ReadData ties this to an IEventDataDb and fills in the handler it returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Salar.Bois;

namespace MMO.Common.NetData
{
    /// <summary>
    /// Базовый класс.
    /// 
    /// Данный класс позволяет "читать" любые эвенты, пришедшие от сервера.
    /// 
    /// </summary>
    public class EventDataReader
    {
        protected static BoisSerializer[] s_serializers = new BoisSerializer[(int)EDataType.COUNT];
        protected static Dictionary<byte, Type> s_mapPackId2Type;

        static EventDataReader()
        {
            s_mapPackId2Type = new Dictionary<byte, Type>();

            var ourtype = typeof(Data);

            var eventTypes = Assembly.GetAssembly(ourtype).GetTypes().Where(type => type.IsSubclassOf(ourtype));

            foreach (var type in eventTypes)
            {
                var buff = (Activator.CreateInstance(type) as Data);
                // Add throws if two message classes report the same Type, so each EDataType value
                // may belong to one class only.
                s_mapPackId2Type.Add((byte)buff.Type, type);
            }
        }

        protected static BoisSerializer GetSerializer(byte eventId, Type type)
        {
            // The index must be below EDataType.COUNT; serializers are created on first use and
            // reused for that id.
            BoisSerializer serializer = s_serializers[eventId];
            if (serializer != null) return serializer;

            serializer = new BoisSerializer();
            serializer.Initialize(new[] { type });
            s_serializers[eventId] = serializer;

            return serializer;
        }
        public static object From(Dictionary<byte, object> netData, byte eventId)
        {
            var buffer = netData[(byte)0] as byte[];
            var type = s_mapPackId2Type[eventId];
            var boisSerializer = GetSerializer(eventId, type);

            return boisSerializer.Deserialize(buffer, type, 0, buffer.Length);
        }

        public static IEventHandler ReadData(IEventDataDb eventDb, byte eventType, Dictionary<byte, object> arData)
        {

            EDataType type = (EDataType)(eventType);
            var handler = eventDb.Instance(type);
            // If there is no handler for the type, the payload is not read and null is returned.
            if (handler != null)
                handler.Data = (EventDataReader)EventDataReader.From(arData, eventType);
            return handler;
        }
    }

    public abstract class Data : EventDataReader
    {
        public abstract EDataType Type { get; }

        public byte EventDataId { get { return (byte)(this.Type); } }

        public Dictionary<byte, object> To()
        {
            var msg = new Dictionary<byte, object>();
            using (var stream = new MemoryStream())
            {
                stream.SetLength(0);
                GetSerializer(EventDataId, this.GetType()).Serialize(this, stream);
                msg.Add((byte)0, stream.ToArray());
            }
            return msg;
        }
    }
}

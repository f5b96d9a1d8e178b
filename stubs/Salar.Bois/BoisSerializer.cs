// Replacement for the Salar.Bois serializer (not served by NuGet), written from this project's
// callers only. It writes the public instance fields of an object by reflection, in a binary format of its own: numbers, bool, char, string, DateTime,
// enums, nested classes and structs, arrays, lists, dictionaries, Nullable and null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Salar.Bois
{
    public enum EnBoisKnownType
    {
        Unknown = 0
    }

    public static class BoisTypeCache
    {
        public delegate object GenericGetter(object target);
    }

    public class BoisSerializer
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        public void Initialize(params Type[] types)
        {
            foreach (var type in types)
                GetFields(type);
        }

        public void Serialize<T>(T obj, Stream output)
        {
            Serialize(obj, obj == null ? typeof(T) : obj.GetType(), output);
        }

        public void Serialize(object obj, Type type, Stream output)
        {
            using (var writer = new BinaryWriter(output, Encoding.UTF8, true))
                Write(writer, type, obj);
        }

        public object Deserialize(byte[] buffer, Type type, int index, int length)
        {
            using (var reader = new BinaryReader(new MemoryStream(buffer, index, length), Encoding.UTF8))
                return Read(reader, type);
        }

        private static FieldInfo[] GetFields(Type type)
        {
            lock (s_fields)
            {
                FieldInfo[] fields;
                if (!s_fields.TryGetValue(type, out fields))
                {
                    // Only public instance fields are written, in metadata-token order. The
                    // library also writes public properties, which this stub skips.
                    fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance).OrderBy(f => f.MetadataToken).ToArray();
                    s_fields.Add(type, fields);
                }
                return fields;
            }
        }

        private static Type GenericBase(Type type, Type definition)
        {
            for (var t = type; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == definition)
                    return t;
            return null;
        }

        private static void Write(BinaryWriter w, Type type, object value)
        {
            var nullable = Nullable.GetUnderlyingType(type);
            if (!type.IsValueType || nullable != null)
            {
                w.Write(value != null);
                if (value == null)
                    return;
                if (nullable != null)
                    type = nullable;
            }
            if (type.IsEnum)
                type = Enum.GetUnderlyingType(type);

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: w.Write((bool)value); return;
                case TypeCode.Char: w.Write((char)value); return;
                case TypeCode.SByte: w.Write(Convert.ToSByte(value)); return;
                case TypeCode.Byte: w.Write(Convert.ToByte(value)); return;
                case TypeCode.Int16: w.Write(Convert.ToInt16(value)); return;
                case TypeCode.UInt16: w.Write(Convert.ToUInt16(value)); return;
                case TypeCode.Int32: w.Write(Convert.ToInt32(value)); return;
                case TypeCode.UInt32: w.Write(Convert.ToUInt32(value)); return;
                case TypeCode.Int64: w.Write(Convert.ToInt64(value)); return;
                case TypeCode.UInt64: w.Write(Convert.ToUInt64(value)); return;
                case TypeCode.Single: w.Write((float)value); return;
                case TypeCode.Double: w.Write((double)value); return;
                case TypeCode.Decimal: w.Write((decimal)value); return;
                case TypeCode.String: w.Write((string)value); return;
                case TypeCode.DateTime: w.Write(((DateTime)value).ToBinary()); return;
            }

            if (type.IsArray)
            {
                var array = (Array)value;
                w.Write(array.Length);
                foreach (var item in array)
                    Write(w, type.GetElementType(), item);
                return;
            }
            var dictionary = GenericBase(type, typeof(Dictionary<,>));
            if (dictionary != null)
            {
                var args = dictionary.GetGenericArguments();
                var map = (IDictionary)value;
                w.Write(map.Count);
                foreach (DictionaryEntry entry in map)
                {
                    Write(w, args[0], entry.Key);
                    Write(w, args[1], entry.Value);
                }
                return;
            }
            var list = GenericBase(type, typeof(List<>));
            if (list != null)
            {
                var items = (IList)value;
                w.Write(items.Count);
                foreach (var item in items)
                    Write(w, list.GetGenericArguments()[0], item);
                return;
            }
            if (type == typeof(object))
                throw new NotSupportedException("Bois: a member typed object can not be written");

            foreach (var field in GetFields(type))
                Write(w, field.FieldType, field.GetValue(value));
        }

        private static object Read(BinaryReader r, Type type)
        {
            var nullable = Nullable.GetUnderlyingType(type);
            if (!type.IsValueType || nullable != null)
            {
                if (!r.ReadBoolean())
                    return null;
                if (nullable != null)
                    type = nullable;
            }
            if (type.IsEnum)
                return Enum.ToObject(type, Read(r, Enum.GetUnderlyingType(type)));

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return r.ReadBoolean();
                case TypeCode.Char: return r.ReadChar();
                case TypeCode.SByte: return r.ReadSByte();
                case TypeCode.Byte: return r.ReadByte();
                case TypeCode.Int16: return r.ReadInt16();
                case TypeCode.UInt16: return r.ReadUInt16();
                case TypeCode.Int32: return r.ReadInt32();
                case TypeCode.UInt32: return r.ReadUInt32();
                case TypeCode.Int64: return r.ReadInt64();
                case TypeCode.UInt64: return r.ReadUInt64();
                case TypeCode.Single: return r.ReadSingle();
                case TypeCode.Double: return r.ReadDouble();
                case TypeCode.Decimal: return r.ReadDecimal();
                case TypeCode.String: return r.ReadString();
                case TypeCode.DateTime: return DateTime.FromBinary(r.ReadInt64());
            }

            if (type.IsArray)
            {
                var array = Array.CreateInstance(type.GetElementType(), r.ReadInt32());
                for (int i = 0; i < array.Length; ++i)
                    array.SetValue(Read(r, type.GetElementType()), i);
                return array;
            }
            var result = Activator.CreateInstance(type, true);
            var dictionary = GenericBase(type, typeof(Dictionary<,>));
            if (dictionary != null)
            {
                var args = dictionary.GetGenericArguments();
                var map = (IDictionary)result;
                for (int count = r.ReadInt32(); count > 0; --count)
                {
                    var key = Read(r, args[0]);
                    map[key] = Read(r, args[1]);
                }
                return result;
            }
            var list = GenericBase(type, typeof(List<>));
            if (list != null)
            {
                var items = (IList)result;
                for (int count = r.ReadInt32(); count > 0; --count)
                    items.Add(Read(r, list.GetGenericArguments()[0]));
                return result;
            }

            foreach (var field in GetFields(type))
                field.SetValue(result, Read(r, field.FieldType));
            return result;
        }
    }
}

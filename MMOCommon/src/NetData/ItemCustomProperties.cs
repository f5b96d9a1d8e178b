/*
 * Typed bag of named item properties, kept in seven dictionaries, one per supported value type.
 * Getters return a caller-supplied default, or a zero vector, when a name is absent, and setters
 * insert or overwrite. ToHashtable flattens all seven dictionaries into one untyped Hashtable, and
 * FromHashtable routes each entry back by its runtime type, so a round trip restores every entry
 * to the dictionary it came from.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Salar.Bois;
using MMO.Common.Mathv;
namespace MMO.Common.NetData
{
    // NOTE: Имя переменных как и в других классах в коде должно начинаться с маленькой буквы!!!
    [Serializable]
    public class ItemCustomProperties
    {
        /// <summary>
        /// Each dictionary is initialized inline, so every instance starts with seven empty,
        /// non-null tables.
        /// </summary>
        public Dictionary<string, float> m_floats = new Dictionary<string, float>();
        public Dictionary<string, int> m_ints = new Dictionary<string, int>();
        public Dictionary<string, string> m_strings = new Dictionary<string, string>();
        public Dictionary<string, Vec4> m_vec4 = new Dictionary<string, Vec4>();
        public Dictionary<string, Vec3> m_vec3 = new Dictionary<string, Vec3>();
        public Dictionary<string, byte> m_bytes = new Dictionary<string, byte>();
        public Dictionary<string, bool> m_bools = new Dictionary<string, bool>();

        public ItemCustomProperties() { }

        /// <summary>
        /// Fills the typed dictionaries from an untyped table by way of FromHashtable.
        /// </summary>
        public ItemCustomProperties(Hashtable table)
        {
            FromHashtable(table);
        }

        /// <summary>
        /// Adds entries to the existing dictionaries without clearing them first, so calling it on
        /// a filled instance merges, and the table's values overwrite same-named ones.
        /// </summary>
        public void FromHashtable(Hashtable table)
        {
            foreach (var key in table.Keys)
            {
                var value = table[key as string];
                // Types are matched exactly via GetType, so every value must be non-null and one
                // of int, float, string, Vec3, Vec4, byte or bool; a subclass of Vec3 or Vec4, a
                // double or a long reaches the final branch and throws SystemException naming the
                // type.
                if (value.GetType() == typeof(int))
                    SetInt(key as string, (value as int?).Value);
                else
                if (value.GetType() == typeof(float))
                    SetFloat(key as string, (value as float?).Value);
                else
                if (value.GetType() == typeof(string))
                    SetString(key as string, value as string);
                else
                if (value.GetType() == typeof(Vec3))
                    SetVec3(key as string, value as Vec3);
                else
                if (value.GetType() == typeof(Vec4))
                    SetVec4(key as string, value as Vec4);
                else
                if (value.GetType() == typeof(byte))
                    SetByte(key as string, (value as byte?).Value);
                else
                if (value.GetType() == typeof(bool))
                    SetBool(key as string, (value as bool?).Value);
                else
                    throw new SystemException("unknown property type! TYPE:" + value.GetType().Name);
            }
        }
        /// <summary>
        /// Keys must be unique across all seven dictionaries: Hashtable.Add throws
        /// ArgumentException when the same name appears in two of them, e.g. a float and an int
        /// both named speed.
        /// </summary>
        public Hashtable ToHashtable()
        {
            Hashtable result = new Hashtable();

            foreach(var kv in m_floats)
                result.Add(kv.Key, kv.Value);

            foreach (var kv in m_ints)
                result.Add(kv.Key, kv.Value);

            foreach (var kv in m_strings)
                result.Add(kv.Key, kv.Value);

            foreach (var kv in m_vec3)
                result.Add(kv.Key, kv.Value);

            foreach (var kv in m_vec4)
                result.Add(kv.Key, kv.Value);

            foreach (var kv in m_bytes)
                result.Add(kv.Key, kv.Value);

            foreach (var kv in m_bools)
                result.Add(kv.Key, kv.Value);
            return result;
        }
        #region IO helpers
        public float GetFloat(string name, float def = 0.0f)
        {
            float val = def;
            // TryGetValue sets val to default(T) on a miss, so def has to be assigned again
            // afterwards; the initial assignment alone would not survive.
            if (!m_floats.TryGetValue(name, out val))
                val = def;
            return val;
        }

        public int GetInt(string name, int def = 0)
        {
            int val = def;
            if (!m_ints.TryGetValue(name, out val))
                val = def;
            return val;
        }

        public byte GetByte(string name, byte def = 0)
        {
            byte val = def;
            if (!m_bytes.TryGetValue(name, out val))
                val = def;
            return val;
        }
        public bool GetBool(string name, bool def = false)
        {
            bool val = def;
            if (!m_bools.TryGetValue(name, out val))
                val = def;
            return val;
        }

        /// <summary>
        /// An absent name gives the empty string unless def says otherwise; a stored null string is
        /// returned as null.
        /// </summary>
        public string GetStr(string name, string def = "")
        {
            string val = def;
            if (!m_strings.TryGetValue(name, out val))
                val = def;
            return val;
        }

        /// <summary>
        /// Returns the shared Vec4.ZERO instance when the name is absent, so callers must copy it
        /// before changing its fields.
        /// </summary>
        public Vec4 GetVec4(string name)
        {
            Vec4 val = Vec4.ZERO;
            if (!m_vec4.TryGetValue(name, out val))
                val = Vec4.ZERO;
            return val;
        }

        public Vec3 GetVec3(string name)
        {
            Vec3 val = Vec3.ZERO;
            if (!m_vec3.TryGetValue(name, out val))
                val = Vec3.ZERO;
            return val;
        }

        /// <summary>
        /// Inserts or overwrites; every setter follows this pattern, so the last value set under a
        /// name wins within its type.
        /// </summary>
        public void SetFloat(string name, float f)
        {
            if (m_floats.ContainsKey(name))
                m_floats[name] = f;
            else
                m_floats.Add(name, f);
        }

        public void SetVec4(string name, Vec4 v)
        {
            if (m_vec4.ContainsKey(name))
                m_vec4[name] = v;
            else
                m_vec4.Add(name, v);
        }

        public void SetVec3(string name, Vec3 v)
        {
            if (m_vec3.ContainsKey(name))
                m_vec3[name] = v;
            else
                m_vec3.Add(name, v);
        }

        public void SetInt(string name, int i)
        {
            if (m_ints.ContainsKey(name))
                m_ints[name] = i;
            else
                m_ints.Add(name, i);
        }
        public void SetByte(string name, byte i)
        {
            if (m_bytes.ContainsKey(name))
                m_bytes[name] = i;
            else
                m_bytes.Add(name, i);
        }
        public void SetBool(string name, bool i)
        {
            if (m_bools.ContainsKey(name))
                m_bools[name] = i;
            else
                m_bools.Add(name, i);
        }

        public void SetString(string name, string s)
        {
            if (m_strings.ContainsKey(name))
                m_strings[name] = s;
            else
                m_strings.Add(name, s);
        }
        #endregion
    }
}

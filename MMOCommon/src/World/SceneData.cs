/*
 * Defines the serialization shape of a scene. A scene has a name, a rules object id and a list of
 * objects. Each object has an id, a type name, position, rotation, a parent id, updatable and
 * enabled flags, named properties and a list of brother ids. Fields marked XmlAttribute are
 * written as XML attributes by XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MMO.Common.Mathv;
using Salar.Bois;

namespace MMO.Common.World
{
    [Serializable]
    public class SceneObjectId
    {
        [XmlAttribute]
        public int id;
    }

    [Serializable]
    public class SOPropertyWrapper
    {
        public string name;
        public object value;
    }

    [Serializable]
    public class SceneObjectSerializeWrapper
    {
        [XmlAttribute]
        public int id;
        [XmlAttribute]
        public string type;

        public Vec3 pos;
        public Vec3 rot;
        [XmlAttribute]
        public int parentId;
        [XmlAttribute]
        public bool updatable;
        [XmlAttribute]
        public bool enabled;

        public List<SOPropertyWrapper> properties;
        public List<int> brothers;
    }

    [Serializable]
	public class SceneSerializeWrapper
	{
		public string name;
        public int rulesObjectId;

		public List<SceneObjectSerializeWrapper> objects;
	}
}

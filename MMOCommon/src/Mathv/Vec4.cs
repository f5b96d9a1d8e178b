using System;
using System.Xml.Serialization;

namespace MMO.Common.Mathv
{
    [Serializable]
    public class Vec4
    {
        #region Constants

        public static readonly Vec4 ZERO = new Vec4(0.0f, 0.0f, 0.0f, 0.0f);
        public static readonly Vec4 ONE = new Vec4(1.0f, 1.0f, 1.0f, 1.0f);

        #endregion Constants
        #region Public Members

        #region Public Instance Fields

        /// <summary>
        /// x - component.
        /// </summary>
        [XmlAttribute]
        public float x;

        /// <summary>
        /// y - component.
        /// </summary>
        [XmlAttribute]
        public float y;

        /// <summary>
        /// z - component.
        /// </summary>
        [XmlAttribute]
        public float z;

        /// <summary>
        /// w - component.
        /// </summary>
        [XmlAttribute]
        public float w;

        #endregion

        #endregion

        #region  Constructors

        public Vec4()
        {
        }

        public Vec4(Vec4 other)
        {
            this.x = other.x;
            this.y = other.y;
            this.z = other.z;
            this.w = other.w;
        }
        /// <summary>
        /// Create new Vec4 with specified coordinates.
        /// </summary>
        /// <param name="_x">vec x value.</param>
        /// <param name="_y">vec y value.</param>
        /// <param name="_z">vec z value.</param>
        /// <param name="_w">vec w value.</param>
        public Vec4(float _x, float _y, float _z, float _w)
        {
            this.x = _x;
            this.y = _y;
            this.z = _z;
            this.w = _w;
        }

        #endregion
    }

}

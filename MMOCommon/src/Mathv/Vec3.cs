/*
 * Mutable three-component float vector for positions and directions, serializable, with each
 * component stored as an XML attribute. The arithmetic operators and the static Lerp and Distance
 * helpers always allocate a new Vec3 and leave their operands untouched, while Normalize changes
 * the instance in place. ZERO and ONE are single shared instances, so code that receives them must
 * not write to their fields.
 */
using System;
using System.Xml.Serialization;

namespace MMO.Common.Mathv
{
    [Serializable]
    public class Vec3
    {
        #region Constants

        private static readonly Vec3 _zero = new Vec3(0.0f, 0.0f, 0.0f);
        private static readonly Vec3 _one = new Vec3(1.0f, 1.0f, 1.0f);

        /// <summary>
        /// Gets a <see cref="Vec3"/> with all components equal to 0.
        /// </summary>
        public static Vec3 ZERO { get { return _zero; } }

        /// <summary>
        /// Gets a <see cref="Vec3"/> with all components equal to 1.
        /// </summary>
        public static Vec3 ONE { get { return _one; } }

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

        #endregion

        /// <summary>
        /// Normalized Vector.
        /// </summary>
        public Vec3 normalized 
        { 
            // Divides a fresh copy by Len() and leaves this vector unchanged; a zero vector gives
            // NaN components because 0/0 is NaN in float arithmetic.
            get 
            {
                float fLen = Len();
                return new Vec3(x / fLen, y / fLen, z / fLen);
            } 
        }
        #endregion

        #region  Constructors

        public Vec3()
        {
        }

        /// <summary>
        /// Copies the three components, so later changes to other don't affect this one.
        /// </summary>
        public Vec3(Vec3 other)
        {
            this.x = other.x;
            this.y = other.y;
            this.z = other.z;
        }
        /// <summary>
        /// Create new Vec3 with specified coordinates.
        /// </summary>
        /// <param name="_x">vec x value.</param>
        /// <param name="_y">vec y value.</param>
        /// <param name="_z">vec z value.</param>
        public Vec3(float _x, float _y, float _z)
        {
            this.x = _x;
            this.y = _y;
            this.z = _z;
        }

        #endregion

        #region Public Instance Methods

        /// <summary>
        /// Calculate Vec's length.
        /// </summary>
        public float Len()
        {
            return (float)Math.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z);
        }

        /// <summary>
        /// Scales this instance to unit length in place and returns the length it had before, e.g.
        /// (3, 0, 4) becomes (0.6, 0, 0.8) and 5 is returned.
        /// </summary>
        public float Normalize()
        {
            float fLen = Len();
            this.x /= fLen;
            this.y /= fLen;
            this.z /= fLen;
            return fLen;
        }

        #endregion
        public static Vec3 operator +(Vec3 v0, Vec3 v1)
        {
            return new Vec3(v0.x + v1.x, v0.y + v1.y, v0.z + v1.z);
        }

        public static Vec3 operator *(Vec3 v0, float val)
        {
            return new Vec3(v0.x * val, v0.y * val, v0.z * val);
        }
        /// <summary>
        /// Component-wise product, not a dot or cross product: (1,2,3) times (4,5,6) is (4,10,18).
        /// </summary>
        public static Vec3 operator *(Vec3 v0, Vec3 v1)
        {
            return new Vec3(v0.x * v1.x, v0.y * v1.y, v0.z * v1.z);
        }

        public static Vec3 operator -(Vec3 v0, Vec3 v1)
        {
            return new Vec3(v0.x - v1.x, v0.y - v1.y, v0.z - v1.z);
        }

        /// <summary>
        /// A progress of 0 gives v0 and 1 gives v1; values outside [0, 1] extrapolate along the
        /// same line.
        /// </summary>
        public static Vec3 Lerp(Vec3 v0, Vec3 v1, float progress)
        {
            return new Vec3(
                v0.x + (v1.x - v0.x) * progress,
                v0.y + (v1.y - v0.y) * progress,
                v0.z + (v1.z - v0.z) * progress);
        }

        public static float Distance(Vec3 v0, Vec3 v1)
        {
            return (v0 - v1).Len();
        }
        /// <summary>
        /// Horizontal distance: y is dropped, so (0,10,0) and (3,0,4) are 5 apart.
        /// </summary>
        public static float Distance2D(Vec3 v0, Vec3 v1)
        {
            Vec3 t = new Vec3(v0.x - v1.x, 0, v0.z - v1.z);
            return t.Len();
        }

    }

}  /* namespace MMO.Common.Mathv */

/*
 * Float angle constants; Rad2Deg is about 180/PI, so 90 * Deg2Rad gives about 1.5708 radians.
 */
using MMO.Common.Mathv;

namespace MMO.Common.Mathv
{
    public struct Const
    {
        public const float Deg2Rad = 0.0174533f;
        public const float Infinity = float.PositiveInfinity;
        public const float NegativeInfinity = float.NegativeInfinity;
        public const float PI = 3.14159f;
        public const float Rad2Deg = 57.2958f;
    }
}

/*
 * Float helpers for clamping, interpolation and packing a value in [-1, 1] into one signed byte
 * and back.
 */
namespace MMO.Common.Mathv
{
    public static class Flt
    {
        public static float Clamp(float val, float minf, float maxf)
        {
            if (val < minf)
                return minf;
            if (val > maxf)
                return maxf;
            return val;
        }

        public static float Lerp(float value1, float value2, float amount)
        {
            return (value1 + (value2 - value1) * amount);
        }

        public static float UnPackSByte(sbyte val)
        {
            if (val > 0)
                return val / 127.0f;
            return val / 128.0f;
        }

        /// <summary>
        /// Positives scale by 127 and the rest by 128, truncating toward zero: 1.0 gives 127, -1.0
        /// gives -128, and 0.5 gives 63.
        /// </summary>
        public static sbyte PackSByte(this float val)
        {
            if (val > 0.0f)
                return (sbyte)(val * 127.0f);
            return (sbyte)(val * 128.0f);
        }
    }
}

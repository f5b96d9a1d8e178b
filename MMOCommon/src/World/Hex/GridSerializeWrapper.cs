using System;

namespace MMO.Common.World.Hex
{
    /// <summary>
    /// The XML root of a saved grid; cells are in row-major order.
    /// </summary>
    [Serializable]
    public class GridSerializeWrapper
    {
        public int width;
        public int height;
        public float radius;
        public CellSerializeWrapper[] cells;
    }
}

/*
 * Holds three integer coordinates, X, Y and Z, each read-write and zero by default.
 */
namespace MMO.Common.World
{
    public class Vector
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Z { get; set; }
    }
}

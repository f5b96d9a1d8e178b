/*
 * Map bounds; Width and Height take index 0 as x and 1 as y, so corners (0,0) and (100,50) give
 * 100 by 50.
 */
namespace MMO.Client.Unity
{
    public class WorldData
    {
        public float[] BottomRightCorner { get; set; }

        public float Height { get { return BottomRightCorner[1] - TopLeftCorner[1]; } }

        public string Name { get; set; }

        public float[] TileDimensions { get; set; }

        public float[] TopLeftCorner { get; set; }

        public float Width { get { return BottomRightCorner[0] - TopLeftCorner[0]; } }
    }
}

/*
 * Models a map of flat-top hexagonal cells laid out in columns along x, with odd columns shifted
 * up half a row along z. Grid gets its cells only from FromSerialize, reached through Load, which
 * rebuilds every position from the width, height, cell size and each cell's stored type and
 * height. Save writes the same data back as XML. Point lookup guesses a column and row by
 * division, then tests that cell and its neighbours with Cell.IsInside. Cells live at [x, 0, y],
 * and a cell's Index holds the row in Z.
 */
using Salar.Bois;
using System;
using System.Collections.Generic;

namespace MMO.Common.World.Hex
{
    public class Cell : ICell
    {
        float m_fHorizontal;
        float m_fVertival;

        public MMO.Common.Mathv.Vec3 Center { get; private set; }
        public MMO.Common.Mathv.Vec3 WorldPos { get; private set; }

        public Vector Index { get; private set; }
        public ECellType Type { get; private set; }

        public Cell(MMO.Common.Mathv.Vec3 vPos, float fH, float fV, int x, int y, ECellType type)
        {
            Center = vPos;
            WorldPos = vPos;

            m_fHorizontal = fH;
            m_fVertival = fV;

            // Y stays 0 and the row goes into Z, which matches the [x, 0, y] slots of Grid's cell
            // array.
            Index = new Vector() { X = x, Y=0, Z=y};

            Type = type;
        }

        /// <summary>
        /// Compares x and z offsets against WorldPos. A z offset over m_fVertival (the apothem)
        /// is rejected. Otherwise a point passes when m_fVertival*dx + m_fHorizontal*dz &lt;=
        /// 2*m_fVertival*m_fHorizontal, the slanted edges of the flat-top hexagon whose half
        /// width is 2*m_fHorizontal.
        /// </summary>
        public bool IsInside(MMO.Common.Mathv.Vec3 vPoint)
        {
            float fDX = Math.Abs(vPoint.x - WorldPos.x);
            float fDY = Math.Abs(vPoint.z - WorldPos.z);

            if (fDY > m_fVertival)
                return false;

            float fDD = 2f * m_fVertival * m_fHorizontal - m_fVertival * fDX - m_fHorizontal * fDY;
            return fDD >= 0;
        }

        public CellSerializeWrapper ToSerialize()
        {
            // Only the type and height are kept; x and z are recomputed from the index by
            // FromSerialize.
            return new CellSerializeWrapper() { t = (int)Type, h = Center.y };
        }
    }

    public class Grid : IGrid
    {
        private Cell[,,] m_arCells;

        public int Width { get; private set; }
        public int Height { get; private set; }
        public float CellSize { get; private set; }
        public MMO.Common.Mathv.Vec3 Pos { get; private set; } = new MMO.Common.Mathv.Vec3();

        public ICell[,,] Cells
        {
            get { return m_arCells; }
        }

        /// <summary>
        /// For even column (2, 1) the result, in order, is (1,0), (1,1), (2,0), (2,2), (3,0),
        /// (3,1). For odd column (3, 1) it is (2,1), (2,2), (3,0), (3,2), (4,1), (4,2). Both lists
        /// are before bounds filtering.
        /// </summary>
        public static List<Vector> GetNeighboringCellsIndex(int x, int y, int iWidth, int iHeight)
        {
            List<Vector> arCells = new List<Vector>();
            if (x % 2 != 1)
            {
                for (int i = x - 1; i <= x + 1; ++i)
                {
                    // Even columns sit half a row below odd ones. Here the side columns give rows
                    // y-1 and y, and the cell's own column gives y-1 and y+1. In the odd branch
                    // the side rows are y and y+1 instead.
                    int jMax = (i == x) ? y + 1 : y;
                    for (int j = y - 1; j <= jMax; ++j)
                    {
                        if (i == x && j == y)
                            continue;
                        // Out-of-range indices are dropped, so edge and corner cells get fewer
                        // than six neighbours.
                        if (i < 0 || j < 0)
                            continue;
                        if (i >= iWidth || j >= iHeight)
                            continue;
                        arCells.Add(new Vector() { X = i, Z = j });
                    }
                }
            }
            else
            {
                for (int i = x - 1; i <= x + 1; ++i)
                {
                    int jMax = y + 1;
                    int jMin = y;
                    if (i == x)
                    {
                        jMax = y + 1;
                        jMin = y - 1;
                    }
                    for (int j = jMin; j <= jMax; ++j)
                    {
                        if (i == x && j == y)
                            continue;
                        if (i < 0 || j < 0)
                            continue;
                        if (i >= iWidth || j >= iHeight)
                            continue;
                        arCells.Add(new Vector() { X = i, Z = j });
                    }
                }
            }

            return arCells;
        }

        public List<Cell> GetNeighboringCells(int x, int y, Predicate<Cell> isValidCell = null)
        {
            List<Cell> arCells = new List<Cell>();

            List<Vector> neigbors = GetNeighboringCellsIndex(x, y, Width, Height);
            foreach(var n in neigbors)
            {
                if (isValidCell == null || isValidCell(m_arCells[n.X, 0, n.Z]))
                    arCells.Add(m_arCells[n.X, 0, n.Z]);
            }

            return arCells;
        }

        /// <summary>
        /// Scans the in-bounds neighbours of (x, y) and skips those that isValidCell rejects. It
        /// keeps the one whose Center, offset by Pos, is closest to vPoint. A tie keeps the earlier
        /// neighbour, and null is returned when none qualifies.
        /// </summary>
        public Cell GetNearNeighboringCell(MMO.Common.Mathv.Vec3 vPoint, int x, int y, Predicate<Cell> isValidCell = null)
        {
            float distMin = 9999999f;
            Cell nearest = null;

            List<Cell> arCells = GetNeighboringCells(x, y, null);
            foreach (var c in arCells)
            {
                if (isValidCell == null || isValidCell(c))
                {
                    float dist = MMO.Common.Mathv.Vec3.Distance(vPoint, Pos + c.Center);
                    if (dist < distMin)
                    {
                        nearest = c;
                        distMin = dist;
                    }
                }
            }

            return nearest;
        }

        /// <summary>
        /// Aims one CellSize from the source cell along vDir and returns the neighbour nearest that
        /// point, with no cell filter.
        /// </summary>
        public Cell GetDirectedNeighboringCell(Cell source, MMO.Common.Mathv.Vec3 vDir)
        {
            return GetNearNeighboringCell(source.WorldPos + vDir * CellSize, source.Index.X, source.Index.Z);
        }

        public bool Save(string strFileName)
        {
            // Creates or overwrites the file. Cell positions are not written, so Load recomputes
            // them.
            using (var sw = System.IO.File.Open(strFileName, System.IO.FileMode.Create))
            {
                if (sw == null)
                    return false;

                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(GridSerializeWrapper));
                serializer.Serialize(sw, ToSerialize());

                sw.Close();
            }

            return true;
        }

        public bool Load(string strFileName)
        {
			 using (var sw = System.IO.File.Open(strFileName, System.IO.FileMode.Open))
            {
                if (sw == null)
                    return false;


                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(GridSerializeWrapper));
                var wrapper = serializer.Deserialize(sw) as GridSerializeWrapper;

                FromSerialize(wrapper);
               
                sw.Close();
            }

            return true;

        }

        public ICell GetCell(MMO.Common.Mathv.Vec3 vPoint)
        {
            // cos(30 degrees) is about 0.866. With CellSize 1, columns are 1.5 apart and
            // rows 1.732, so a local point at (3.2, 2.0) first guesses column 2, row 1.
            float fapothem = (float)Math.Cos(30 * Mathv.Const.Deg2Rad) * CellSize;

            // The casts truncate toward zero, so a local coordinate slightly below zero still maps
            // to index 0 and passes the bounds check.
            int x = (int)(((vPoint.x - Pos.x) / (CellSize * 1.5f)));
            int y = (int)(((vPoint.z - Pos.z) / (fapothem * 2)));

            if (x >= Width || y >= Height || x < 0 || y < 0)
                return null;

            // In that example, with Pos at the origin, cell (2,1) sits at (3.0, 1.732). Then dx
            // 0.2 and dz 0.268 give 0.866*0.2 + 0.5*0.268 = 0.31, which is within 0.866, so the
            // cell is returned at once.
            if (Cells[x, 0, y].IsInside(vPoint))
                return Cells[x, 0, y];

            // The truncated guess can miss a point near a slanted edge, so each neighbour is
            // tested in turn before returning null.
            List<Cell> arNeigbors = GetNeighboringCells(x, y, null);
            foreach (var n in arNeigbors)
            {
                if (n.IsInside(vPoint))
                    return n;
            }

            return null;
        }

        public bool IsNeighboring(ICell first, ICell second)
        {
            // Compares by reference, so second must be a cell object held by this grid.
            List<Cell> arNeigbors = GetNeighboringCells(first.Index.X, first.Index.Z, null);
            foreach (var n in arNeigbors)
            {
                if (n == second)
                    return true;
            }

            return false;
        }

        private GridSerializeWrapper ToSerialize()
        {
            GridSerializeWrapper res = new GridSerializeWrapper();
            res.width = Width;
            res.height = Height;
            res.radius = CellSize;

            res.cells = new CellSerializeWrapper[Width * Height];
            for (int x = 0; x < Width; ++x)
                for (int y = 0; y < Height; ++y)
                {
                    // Cells are stored row by row. With Width 4, cell (1, 2) goes to index 2*4+1 =
                    // 9, the same slot FromSerialize reads.
                    res.cells[y * Width + x] = m_arCells[x, 0, y].ToSerialize();
                }

            return res;
        }

        private void FromSerialize(GridSerializeWrapper wrapper)
        {
            Width = wrapper.width;
            Height = wrapper.height;
            CellSize = wrapper.radius;

            m_arCells = new Cell[Width, 1, Height];

            float fApothem = (float)Math.Cos(30 * Mathv.Const.Deg2Rad) * CellSize;
            float fHorizontal = (CellSize * 0.5f);
            float fVertival = fApothem;

            // Starting one column left and one row below the origin lets the increments below
            // place cell (0, 0) at x 0, z 0.
            Mathv.Vec3 vPos = new Mathv.Vec3(-CellSize * 1.5f, 0, -fVertival * 2);

            for (int x = 0; x < Width; ++x)
            {
                vPos.x += (CellSize * 1.5f);
                // Odd columns are raised by one apothem. With CellSize 1, cell (1, 0) lands at x
                // 1.5, z 0.866, and cell (0, 1) lands at x 0, z 1.732.
                if (x % 2 == 1)
                    vPos.z += fVertival;
                for (int y = 0; y < Height; ++y)
                {
                    CellSerializeWrapper cell = wrapper.cells[y * Width + x];
                    vPos.z += fVertival*2;
                    m_arCells[x, 0, y] = new Cell(vPos + new Mathv.Vec3(0, cell.h, 0), fHorizontal, fVertival, x, y, (ECellType)cell.t);
                }
                // Resetting z for each column keeps the odd-column offset from piling up across
                // columns.
                vPos.z = -fVertival * 2;
            }
        }
    }

    [Serializable]
    public class CellSerializeWrapper
    {
        [System.Xml.Serialization.XmlAttribute]
        public int t;
        [System.Xml.Serialization.XmlAttribute]
        public float h;
    }
}

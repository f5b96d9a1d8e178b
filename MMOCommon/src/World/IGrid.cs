/*
 * Cell and grid contracts for a world map. A grid holds a three-dimensional cell array, maps a
 * point to its cell, checks whether two cells are adjacent, and saves or loads by file name.
 */
using MMO.Common.Mathv;

namespace MMO.Common.World
{
    public enum ECellType
    {
        FREE = 0,
        NOT_PASS
    }

    public interface ICell
    {
        Vec3 Center { get; }
        Vec3 WorldPos { get; }
        Vector Index { get; }
        ECellType Type { get; }

        bool IsInside(Vec3 vPoint);
    }

    public interface IGrid
    {
        int Width { get; }
        int Height { get; }
        float CellSize { get; }
        Vec3 Pos { get; }
        ICell[,,] Cells { get; }

        bool Save(string strFileName);
        bool Load(string strFileName);

        ICell GetCell(Vec3 vPoint);

        bool IsNeighboring(ICell first, ICell second);
    }
}

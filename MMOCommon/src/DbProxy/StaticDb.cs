/*
 * Gives the whole process one shared StaticData.Data, built once by the static initializer.
 */
namespace MMO.DbProxy
{
    public static class StaticDb
    {
        public static StaticData.Data Instance { get; } = new StaticData.Data();
    }
}

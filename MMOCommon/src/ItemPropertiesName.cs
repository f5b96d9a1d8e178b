/*
 * Holds the string keys that name item properties, so every caller uses the same spelling of each
 * key.
 */
namespace MMO.Common
{
    public class ItemPropertiesName
    {
        public static readonly string Name = "name";
        public static readonly string Xp = "xp";
        public static readonly string Ai = "ai";
        public static readonly string ServerAi = "svai";
        public static readonly string StaticPos = "statpos";
    }
}

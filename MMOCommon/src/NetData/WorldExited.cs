/*
 * Message data carrying the name of a world that was exited; the default holds an empty name.
 */
namespace MMO.Common.NetData
{
    public class WorldExited : Data
    {
        public string m_strWorldName;

        public override EDataType Type
        {
            get { return EDataType.WorldExited; }
        }

        public WorldExited()
            : this("")
        {
        }

        public WorldExited(string strWorldName)
        {
            m_strWorldName = strWorldName;
        }
    }
}

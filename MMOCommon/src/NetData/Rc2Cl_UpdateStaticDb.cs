/*
 * Message data with a version string and a StaticData.Data.ReplicateTables payload; the default
 * pairs an empty version with a freshly constructed ReplicateTables, so m_replication starts
 * non-null.
 */
namespace MMO.Common.NetData
{
    public class Rc2Cl_UpdateStaticDb : Data
    {
        public string m_version;
        public StaticData.Data.ReplicateTables m_replication;

        public override EDataType Type
        {
            get { return EDataType.Rc2Cl_UpdateStaticDb; }
        }

        public Rc2Cl_UpdateStaticDb()
            : this("", new StaticData.Data.ReplicateTables())
        { }

        public Rc2Cl_UpdateStaticDb(string version, StaticData.Data.ReplicateTables tables)
        {
            m_version = version;
            m_replication = tables;
        }
    }
}

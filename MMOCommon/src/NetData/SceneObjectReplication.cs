/*
 * Message data with a scene object id and two ItemCustomProperties bags, m_properties and
 * m_compaund; the default gives id 0 and two separate empty bags.
 */
namespace MMO.Common.NetData
{
    public class SceneObjectReplication : Data
    {
        public int m_id;
        public ItemCustomProperties m_properties;
        public ItemCustomProperties m_compaund;

        public override EDataType Type
        {
            get { return EDataType.SceneObjectReplication; }
        }

        public SceneObjectReplication()
            : this(0, new ItemCustomProperties(), new ItemCustomProperties())
        { }

        public SceneObjectReplication(int id, ItemCustomProperties prop, ItemCustomProperties comp)
        {
            m_id = id;
            m_properties = prop;
            m_compaund = comp;
        }
    }
}

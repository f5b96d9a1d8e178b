/*
 * Message data raising an event id on a scene object id, with its parameters in an
 * ItemCustomProperties bag; the default holds zeros and an empty bag.
 */
namespace MMO.Common.NetData
{
    public class SceneObjectEvent : Data
    {
        public int m_id;
        public int m_eventId;
        public ItemCustomProperties m_params;

        public override EDataType Type
        {
            get { return EDataType.SceneObjectEvent; }
        }

        public SceneObjectEvent()
            : this(0, 0, new ItemCustomProperties())
        { }

        public SceneObjectEvent(int id, int eventId, ItemCustomProperties prop)
        {
            m_id = id;
            m_eventId = eventId;
            m_params = prop;
        }
    }
}

/*
 * Message data with an object's guid, database id, position and rotation; it has only a
 * parameterless constructor, so senders set the public fields directly.
 */
namespace MMO.Common.NetData
{
    public class NewObjectInVisibleArea : Data
    {
        public int m_iGuid;
        public int m_iDbId;
        public float m_fPositionX;
        public float m_fPositionY;
        public float m_fPositionZ;
        public float m_fRotation;

        public override EDataType Type
        {
            get { return EDataType.NewObjectInVisibleArea; }
        }

        public NewObjectInVisibleArea()
        {
        }

    }
}

using System;

namespace MMO.Common.NetData
{
    /// <summary>
    /// Класс для передчи информации о синхронизации положении игрока на клиенте и на сервере
    /// </summary>
    public class ItemSynchPos : Data
    {
        public override EDataType Type { get { return EDataType.ItemSynchPos; } }
        
        public float m_x;
        public float m_y;
        public float m_z;
        public float m_r;

        public ItemSynchPos() : this(0.0f, 0.0f, 0.0f, 0.0f)
        { }

        public ItemSynchPos(float x, float y, float z, float fRotate)
        {
            this.m_x = x;
            this.m_y = y;
            this.m_z = z;
            this.m_r = fRotate;
        }
    }
}

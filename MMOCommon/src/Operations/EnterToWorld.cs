/*
 * Operation entering the world with an account id, a token, and parachute and hat ids. The
 * response returns the player's item id, start position and world name, plus a world box given by
 * bottom-right and top-left corners and tile dimensions, each as three floats.
 */
using System;
namespace MMO.Common.Operations
{
    /// <summary>
    /// Пользователь входит в мир
    /// </summary>
    public class EnterToWorld : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.EnterToWorld; }
        }
        public class Request : OperationData
        {
            public Int32 m_iAccountId;
            public string m_strToken;
            public Int32 m_parachuteId;
            public Int32 m_hatId;
        }

        public class Response : OperationData
        {
            public Int32 m_itemId;
            public float m_fPositionX;
            public float m_fPositionY;
            public float m_fPositionZ;
            public string m_strWorldName;
            /// <summary>
            /// Single is the same type as float; these fields differ only in how the type is
            /// spelled.
            /// </summary>
            public Single m_fBottomRightX;
            public Single m_fBottomRightY;
            public Single m_fBottomRightZ;
            public Single m_fTopLeftX;
            public Single m_fTopLeftY;
            public Single m_fTopLeftZ;
            public Single m_fTileDimensionsX;
            public Single m_fTileDimensionsY;
            public Single m_fTileDimensionsZ;
        }
    }
}

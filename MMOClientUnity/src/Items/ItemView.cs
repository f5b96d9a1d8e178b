/*
 * Unity component that holds the Item it represents; only subclasses set it.
 */
using MMO.Common;
using MMO.Common.NetData;
using UnityEngine;

namespace MMO.Client.Unity.Items
{
    public class ItemView : MonoBehaviour
    {
        #region properties

        public Item Item { get; protected set; }

        #endregion
    }
}

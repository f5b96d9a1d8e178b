/*
 * Plays an air-drop animation when the ON_DROP event arrives; animationTime is a synchronized
 * field.
 */
using System.Collections;
using MMO.Common.World;
using SceneObjectTypes = MMO.Common.World.SceneObjectTypes;

using UnityEngine;

namespace MMO.Client.Unity.World.Objects
{
    public class AirDropSpawn : SceneObjectWrapper
    {
        [SceneObjectTypes.SynchProperty]
		public float animationTime;

        public Animator m_dropViewPref;

        private Animator m_dropView;

		public override void HandleEvent(int iEventId, Hashtable param)
        {
            if (iEventId == (int)SceneObjectTypes.AirDropSpawn.Events.ON_DROP)
            {
                // Each drop replaces the previous view instance, so at most one is alive. The new
                // one is parented here with a reset local transform before the "airdrop" state
                // plays.
                if (m_dropView != null)
                    GameObject.Destroy(m_dropView.gameObject);

                m_dropView = GameObject.Instantiate(m_dropViewPref) as Animator;

                m_dropView.transform.parent = transform;
                m_dropView.transform.localPosition = Vector3.zero;
                m_dropView.transform.localRotation = Quaternion.identity;
                m_dropView.transform.localScale = Vector3.one;
                m_dropView.Play("airdrop");
            }
        }

    }
}

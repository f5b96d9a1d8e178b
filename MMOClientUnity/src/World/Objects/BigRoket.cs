/*
 * Rocket that flies toward a synchronized target object for ten seconds after being enabled.
 * Enabling records the launch time that Update measures from. Disabling spawns an explosion effect
 * that is removed after 10 seconds, hides the rocket and puts it back at its start position.
 */
using MMO.Common.World;
using SceneObjectTypes = MMO.Common.World.SceneObjectTypes;
using UnityEngine;

namespace MMO.Client.Unity.World.Objects
{
    public class BigRoket : SceneObjectWrapper
    {
        [SceneObjectTypes.SynchProperty]
        public SceneObjectWrapper targetObject;

        public Transform explosionEffect;

		private Vector3 m_vStartPosition;
        private float m_fLaunchTime;

        public override void OnStart()
        {
            m_vStartPosition = transform.position;
        }

		public void Update()
        {
            // Progress runs from 0 to 1 over 10 seconds, and Vector3.Lerp clamps it, so after that
            // the rocket rests at the target. The target height falls from six times the start
            // height down to the start height. With a start y of 10, at progress 0.5 the target y
            // is 35 and the rocket sits at 22.5.
            float fTimeOffset = (Time.time - m_fLaunchTime) / 10f;

            Vector3 target = new Vector3(targetObject.transform.position.x,
                                         m_vStartPosition.y + m_vStartPosition.y * ((1-fTimeOffset) *5),
                                         targetObject.transform.position.z);
                                          
            transform.position = Vector3.Lerp(m_vStartPosition, target, fTimeOffset);
        }

        protected override void OnEnabledChanged()
        {
            if (!Enabled)
            {
                GameObject.Destroy((GameObject.Instantiate(explosionEffect 
                                                          , this.transform.position
                                                          , Quaternion.identity) as Transform).gameObject
                                                          , 10f);
                this.gameObject.SetActive(false);
                this.transform.position = m_vStartPosition;
            }
            else
            {
                this.gameObject.SetActive(true);
                m_fLaunchTime = Time.time;
            }
        }
    }
}

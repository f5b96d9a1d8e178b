/*
 * Breakable scene object with synchronized health, team, death flag and bounds. Changes to hp
 * drive a damage visual chosen by m_eDamageAnimMode. The ON_DEATH event disables the object, which
 * through Enabled calls OnEnabledChanged to spawn a static replacement model. Effects are spawned
 * only when InReplication is false.
 */
using System.Collections;
using MMO.Common.Mathv;
using MMO.Common.World;
using SceneObjectTypes = MMO.Common.World.SceneObjectTypes;
using UnityEngine;

namespace MMO.Client.Unity.World.Objects
{
    public class Destroyable : SceneObjectWrapper
    {
        [SceneObjectTypes.SynchProperty]
        public int hp;
        [SceneObjectTypes.SynchProperty]
        public int hpMax;
        [SceneObjectTypes.SynchProperty]
        public int teamId;
        [SceneObjectTypes.SynchProperty]
        public bool isDead;
        [SceneObjectTypes.SynchProperty]
        public Vec3 bound;

        public EDamageAnimMode m_eDamageAnimMode;
        
        public Transform m_damageEffect;
        public Transform m_destroyEffect;
        public Transform[] m_hpFrames;
        public Transform m_replaceObject;

        Transform m_replaceObjInstance;
        
        public override void HandleEvent(int iEventId, Hashtable param)
        {
            if (iEventId == (int)SceneObjectTypes.Destroyable.Events.ON_DEATH)
            {
                OnDeath();
            }
        }

        protected override void OnPropertyChanged(string strName)
        {
            if (strName == "hp")
            {
				// Each hp change sinks the object by 1.3 units, whether hp went up or down.
				if (m_eDamageAnimMode == EDamageAnimMode.UNDERGROUND)
				{
                	transform.position = transform.position - new Vector3(0, 1.3f, 0);
				}
				// Frame mode shows only the frame at index hp. With 3 frames, hp 2 shows the third
				// frame, while hp 3 or any negative hp leaves the frames as they were.
				if (m_eDamageAnimMode == EDamageAnimMode.FRAMES
				    && m_hpFrames.Length > hp
				    && hp >= 0)
				{
					foreach (Transform t in m_hpFrames)
					{
						t.gameObject.SetActive(false);
					}
					if (m_hpFrames[hp] != null)
					{
						m_hpFrames[hp].gameObject.SetActive(true);
					}
				}
				
                if (!InReplication
                    && m_damageEffect != null)
                {
                    NetGame.Instance.PoolObjectsFactory.SpawnEffect(m_damageEffect, transform.position, transform.rotation, 4.0f);
                }
            }
        }

        protected override void OnEnabledChanged()
        {
            // Any earlier replacement is removed on every toggle, so re-enabling clears it and
            // disabling again creates a fresh one.
            if (m_replaceObjInstance != null)
                GameObject.Destroy(m_replaceObjInstance.gameObject);

            if (!Enabled
                && m_replaceObject != null)
            {
                m_replaceObjInstance = GameObject.Instantiate(m_replaceObject, transform.position, transform.rotation) as Transform;
                m_replaceObjInstance.gameObject.isStatic = true;
            }
        }

        void OnDeath()
        {
            Enabled = false;

            if (!InReplication
                && m_destroyEffect != null)
            {
                NetGame.Instance.PoolObjectsFactory.SpawnEffect(m_destroyEffect, transform.position, transform.rotation, 4.0f);
            }


        }
		
    }
}

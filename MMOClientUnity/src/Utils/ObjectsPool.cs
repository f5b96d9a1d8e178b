/*
 * Recycles Unity objects instead of creating and destroying them. ObjectsPool keeps one list of
 * instances per prefab name, reuses the first unused one or instantiates another, and counts how
 * many are in use. ObjectInPool is the component on each instance: setting Used activates or
 * deactivates it and reports to its pool through a weak reference, while LateUpdate handles timed
 * release and following a parent transform. Prefabs named by string are loaded from Resources once
 * and cached.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MMO.Client.Unity.Utils
{
	public class ObjectInPool : MonoBehaviour
	{
		/// <summary>
		/// Seconds after being taken from the pool when LateUpdate releases the object, with 0 or
		/// less turning this off. For example, a value of 2 on an object taken at time 10 releases
		/// it on the first LateUpdate after time 12.
		/// </summary>
		public float m_fAvtoDeleteTime = 0;
		protected bool m_bParentPosOnly = true;
		protected bool m_bUsed = false;
		protected Transform m_transformParent = null;
		protected WPtr<ObjectsPool> m_parentPool = null;
		protected float m_fCreationTime = 0;

		public Action<bool> onAwake;

		public bool Used
		{
			get
			{
				return m_bUsed;
			}
			set
			{
				// Only a real change acts, so setting the same value again neither toggles the
				// object nor moves the pool's counter.
				bool bPrev = m_bUsed;
				m_bUsed = value;
				if (bPrev != m_bUsed)
				{
					if (m_bUsed)
					{
						m_fCreationTime = Time.time;
						gameObject.SetActive(true);
						// Pool must be set before Used first becomes true, which IncreasePool does
						// when it makes the instance.
						m_parentPool.Obj.OnUsed(this);
						OnAwakeFromPool();
					}
					else
					{
						m_transformParent = null;
						gameObject.SetActive(false);
						m_parentPool.Obj.OnNotUsed(this);
					}

				}
			}
		}

		public WPtr<ObjectsPool> Pool
		{
			get
			{
				return m_parentPool;
			}

			set
			{
				m_parentPool = value;
			}
		}

		public void SetTransformParent(Transform obj, bool bPosOnly = false)
		{
			m_transformParent = obj;
			m_bParentPosOnly = bPosOnly;
		}

		protected virtual void OnAwakeFromPool()
		{
			// Each reuse stops following any earlier parent, so callers call SetTransformParent
			// after Instantiate. Note that its default bPosOnly of false follows rotation too.
			m_bParentPosOnly = false;
			m_transformParent = null;

            if (onAwake != null)
            {
                onAwake(true);
            }
		}

		public void SetNoUse(float fTimeDelay = 0)
		{
			// Delays above 0.01 seconds go through Invoke by method name, so renaming
			// SetNotUseDelayImpl breaks delayed release. Shorter delays release at once and fire
			// onAwake(false).
			if (fTimeDelay > 0.01f)
				Invoke("SetNotUseDelayImpl", fTimeDelay);
			else
			{
				Used = false;
				m_transformParent = null;

                if (onAwake != null)
                {
                    onAwake(false);
                }
            }
		}

		void SetNotUseDelayImpl()
		{
			SetNoUse();
		}

		void LateUpdate()
		{
			if (m_fAvtoDeleteTime > 0
				&& (Time.time - m_fCreationTime) > m_fAvtoDeleteTime)
			{
				SetNoUse();
			}

			// Copies the parent's position every frame, and its rotation as well unless
			// m_bParentPosOnly is set.
			if (m_transformParent != null)
			{
				transform.position = m_transformParent.position;
				if (m_bParentPosOnly == false)
					transform.rotation = m_transformParent.rotation;
			}

            OnLateUpdate();
		}

        protected virtual void OnLateUpdate()
        {

        }

        void OnDestroy()
		{
		}

	}

	public class ObjectsPool : World.IPoolObjectsFactory
	{
		protected Transform m_parentForAll;
		protected Dictionary<string, ObjectInPool> m_arPrefabs;
		protected Dictionary<string, List<ObjectInPool>> m_arPool;
		protected int m_iObjectsUsed;

		public int ObjectsUsed
		{
			get
			{
				return m_iObjectsUsed;
			}
		}

		public Dictionary<string, List<ObjectInPool>> Pool
		{
			get
			{
				return m_arPool;
			}
		}

		public ObjectsPool(Transform parentForAll)
		{
			m_parentForAll = parentForAll;
			m_arPrefabs = new Dictionary<string, ObjectInPool>();
			m_arPool = new Dictionary<string, List<ObjectInPool>>();
			m_iObjectsUsed = 0;
		}

		public void Cleanup()
		{
			if (m_arPool != null)
			{
				foreach (KeyValuePair<string, List<ObjectInPool>> pair in m_arPool)
				{
					foreach (ObjectInPool oPool in pair.Value)
					{
                        if(oPool != null && oPool.gameObject != null)
						UnityEngine.Object.Destroy(oPool.gameObject);
					}
				}
				m_arPool.Clear();
			}
			// After Cleanup both dictionaries are null, so this pool cannot hand out objects any
			// more.
			m_arPool = null;
			m_arPrefabs = null;
		}

		public ObjectInPool Instantiate(ObjectInPool prefab, Vector3 vPos, Quaternion qRol)
		{
			if (prefab == null)
			{
				Debug.LogError("Instantiate: prefab = null");
				return null;
			}

			// Pools are keyed by prefab name, so different prefabs with the same name share one
			// list.
			if (m_arPool.ContainsKey(prefab.name) == false)
				CreatePool(prefab);

			List<ObjectInPool> arPool = m_arPool[prefab.name];

			// Linear scan where the first unused instance wins, and a new one is made only when
			// all are in use.
			ObjectInPool outObject = FindFree(arPool);

			if (outObject == null)
			{
				outObject = IncreasePool(prefab, arPool);
			}

			// The position and rotation are set before Used turns true, so the object activates
			// already in place.
			outObject.transform.position = vPos;
			outObject.transform.rotation = qRol;

			outObject.Used = true;
			return outObject;
		}

		public ObjectInPool Instantiate(ObjectInPool prefab, Transform where)
		{
			return Instantiate(prefab, where.position, where.rotation);
		}

		public ObjectInPool Instantiate(string strPrefabName, Transform where)
		{
			ObjectInPool prefab = FindPrefab(strPrefabName);

			if (prefab == null)
			{
				Debug.LogError("Cant find prefab:" + strPrefabName);
				return null;
			}

			return Instantiate(prefab, where);
		}

		public ObjectInPool Instantiate(string strPrefabName, Vector3 vPos, Quaternion qRol)
		{
			ObjectInPool prefab = FindPrefab(strPrefabName);

			if (prefab == null)
			{
				Debug.LogError("Cant find prefab:" + strPrefabName);
				return null;
			}

			return Instantiate(prefab, vPos, qRol);
		}

		public ObjectInPool SpawnEffect(Transform prefab, Vector3 vPos, Quaternion qRol, float fNotUseTime)
		{
			// The prefab must carry an ObjectInPool component, and the spawned effect is released
			// after fNotUseTime seconds.
			ObjectInPool outObject = Instantiate(prefab.GetComponent<ObjectInPool>(), vPos, qRol);
			if (outObject != null)
				outObject.SetNoUse(fNotUseTime);
			return outObject;
		}

		internal void OnNotUsed(ObjectInPool obj)
		{
			m_iObjectsUsed--;
		}

		internal void OnUsed(ObjectInPool obj)
		{
			m_iObjectsUsed++;
		}

		private void CreatePool(ObjectInPool prefab)
		{
			List<ObjectInPool> arPool = new List<ObjectInPool>();
			// The first instance is made up front inactive, and the calling Instantiate reuses it
			// straight away through FindFree.
			IncreasePool(prefab, arPool);
			m_arPool.Add(prefab.name, arPool);
		}

		private ObjectInPool IncreasePool(ObjectInPool prefab, List<ObjectInPool> pool)
		{
			ObjectInPool outObject = UnityEngine.Object.Instantiate(prefab);
			outObject.Pool = new WPtr<ObjectsPool>(this);
			outObject.transform.parent = m_parentForAll;
			// A fresh instance already has Used false, so the setter does nothing and the counter
			// is unchanged. SetActive(false) is what hides it.
			outObject.Used = false;
			outObject.gameObject.SetActive(false);

			pool.Add(outObject);

			return outObject;
		}

		private ObjectInPool FindFree(List<ObjectInPool> pool)
		{
			ObjectInPool result = null;

			foreach (ObjectInPool obj in pool)
			{
				if (!obj.Used)
				{
					result = obj;
					break;
				}
			}

			return result;
		}

		private ObjectInPool FindPrefab(string strPrefabName)
		{
			if (m_arPrefabs.ContainsKey(strPrefabName))
				return m_arPrefabs[strPrefabName];

			// Resources.Load returns null when no asset of that name with an ObjectInPool
			// component exists, and failures are not cached.
			ObjectInPool prefab = Resources.Load<ObjectInPool>(strPrefabName);

			if (prefab == null)
			{
				Debug.Log("Cant find prefab '" + strPrefabName + "'");
				return null;
			}

			m_arPrefabs.Add(strPrefabName, prefab);
			return prefab;
		}
	}
}

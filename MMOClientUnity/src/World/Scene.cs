/*
 * Maps server-side scene object ids to the SceneObjectWrapper components under the scene root and
 * routes replication, events and interactor messages to them. At Start it records the start time,
 * registers the wrappers found in the child hierarchy and becomes NetGame's active scene, which
 * lets the local avatar's spawn reach every registered object. Interactor instances are tracked
 * against the avatar items they were given to, and the hierarchy can be written to an XML file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MMO.Common.World;
using System.IO;

using UnityEngine;
using System.Xml.Serialization;
using MMO.Common.NetData;

using MMO.Client.Unity.World.Objects;
using MMO.Common;
using MMO.Client.Unity.Items;


namespace MMO.Client.Unity.World
{
    public class Scene : MonoBehaviour, IScene
    {
        public Rules.SceneRules m_rules;

        /// <summary>
        /// Filled once at Start; replication and events for ids missing here are dropped.
        /// </summary>
        private Dictionary<int, SceneObjectWrapper> m_arObjects = new Dictionary<int, SceneObjectWrapper>();
        /// <summary>
        /// Interactor instance id to the avatar item it was attached to, so OnDestroyInteractor can
        /// find the owner.
        /// </summary>
        private Dictionary<int, Item> m_arInteractor2Item = new Dictionary<int, Item>();


        /// <summary>
        /// Time.time at Start, used to spot updates in the scene's first five seconds.
        /// </summary>
        private float m_fSceneStartTime = 0;

        #region IScene
        public string Name { get { return Application.loadedLevelName; } }
        public ISceneObject[] Objects { get { return null; } }
        public ISceneRules Rules { get { return m_rules; } }
        public Rules.SceneRules RulesImpl {   get { return m_rules;   } }



        #endregion
       
        #region  UnityObject
        public void Start()
        {
            m_fSceneStartTime = Time.time;
            RegChildsReqursive(transform);
            NetGame.Instance.SetActiveScene(this);
        }

        public void Update()
        {
        }
        #endregion

        public void OnReplicationEvent(SceneObjectReplication data)
        {
            // Id -1 marks a compound update whose hashtable maps each child object id, which must
            // be a boxed int, to that object's property hashtable.
            if (data.m_id == -1)
            {
                Hashtable hash = data.m_compaund.ToHashtable();

                foreach (object child_id in hash.Keys)
                {
                    int? iChildId = child_id as int?;
                    ReplicateObject(iChildId.Value, hash[iChildId] as Hashtable);
                }
            }
            else
                ReplicateObject(data.m_id, data.m_properties.ToHashtable());
        }


        /// <summary>
        /// Unknown ids are dropped and logged only in the editor.
        /// </summary>
        void ReplicateObject(int iId, Hashtable props)
        {
            SceneObjectWrapper obj = null;
            if (m_arObjects.TryGetValue(iId, out obj) == false)
            {
                if (Application.isEditor)
                    Debug.LogError("Cant find object with id=" + iId);
                return;
            }

            // suppress synch after scene loaded
            if (Time.time - m_fSceneStartTime < 5)
                obj.InReplication = true;

            foreach (object key in props.Keys)
                obj.SetProperty(key as string, props[key]);

            // The flag is cleared after every call, so it covers only the property writes made
            // just above.
            obj.InReplication = false;
        }

        public void OnSceneObjectEvent(SceneObjectEvent data)
        {
            SceneObjectWrapper obj = null;
            if (m_arObjects.TryGetValue(data.m_id, out obj) == false)
            {
                if (Application.isEditor)
                    Debug.LogError("Cant find object with id=" + data.m_id + ", event:" + data.Type.ToString());
                return;
            }

            
            obj.HandleEvent(data.m_eventId, data.m_params.ToHashtable());
        }

        /// <summary>
        /// The instance goes to the first listed id that is a cached avatar; once mapped, later ids
        /// are skipped, so for objects 7 and 9, both cached, only 7 is mapped and gets
        /// AddInteractor.
        /// </summary>
        public void OnCreateInteractor(CreateInteractor data)
        {
            foreach (int itemId in data.m_objects)
            {
                Item item;
                if (NetGame.Instance.TryGetItem(EItemType.Avatar, itemId, out item))
                {
                    if (!m_arInteractor2Item.ContainsKey(data.m_instanceId))
                    {
                        m_arInteractor2Item.Add(data.m_instanceId, item);
                        if (item.AddInteractor != null)
                            item.AddInteractor(item, data.m_interactorId, data.m_instanceId);
                    }
                }
            }
        }

        /// <summary>
        /// The mapping is dropped before the owner is told; unknown instance ids are ignored.
        /// </summary>
        public void OnDestroyInteractor(DestroyInteractor data)
        {
            Item item;
            if (m_arInteractor2Item.TryGetValue(data.m_instanceId, out item ))
            {
                m_arInteractor2Item.Remove(data.m_instanceId);
                if (item.RemoveInteractor != null)
                    item.RemoveInteractor(item, data.m_instanceId);
            }
        }
        #region Load/Save
        /// <summary>
        /// Returns null when no rules object is set; wrappers are collected from the root down, the
        /// root's own components included.
        /// </summary>
        public  SceneSerializeWrapper ToSerialize()
        {
            if (Rules==null)
            {
                if (Application.isEditor)
                    Debug.LogError("Cant find rules object!");
                return null;
            }

            // IScene
            List<ISceneObject> objects = new List<ISceneObject>();
            FillObjects(transform, objects);
            
            //hack - rebuild id
            for (int i = 0; i < objects.Count; ++i)
                (objects[i] as SceneObjectWrapper).RebuildId();

            SceneSerializeWrapper wrapper = new SceneSerializeWrapper();

            wrapper.name = Name;
            wrapper.objects = new List<SceneObjectSerializeWrapper>();
            // Read after the rebuild loop, so it holds the rebuilt id when the rules object is
            // among the collected wrappers.
            wrapper.rulesObjectId = ((Rules) as Rules.SceneRules).Id;

            for (int i = 0; i < objects.Count; ++i)
                wrapper.objects.Add(objects[i].ToSerialize());

            return wrapper;
        }
        public void FromSerialize(SceneSerializeWrapper wrapper)
        {
            throw new NotSupportedException();
        }

        public bool Load(string strFileName)
        {
            throw new NotSupportedException();
        }

        public void OnSpawnLocalPlayer(MyItem avatar)
        {
            foreach (var item in m_arObjects)
                item.Value.OnSpawnLocalPlayer(avatar);
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file, and SceneObjectId is passed as an extra
        /// known type so XmlSerializer can write it; false when there are no rules to serialize.
        /// </summary>
        public bool Save(string strFileName)
        {
            SceneSerializeWrapper wrapper = ToSerialize();
            if (wrapper == null)
                return false;

            using (FileStream file = File.Open(strFileName, FileMode.Create))
            {
                if (file != null)
                {
                    Type[]  typeArray = { typeof(MMO.Common.World.SceneObjectId) };
                    XmlSerializer xSer = new XmlSerializer(typeof(SceneSerializeWrapper), typeArray);
                    xSer.Serialize(file, wrapper);
                    file.Close();
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Depth-first walk over children only: unlike FillObjects, the root's own components are
        /// skipped and only the first SceneObjectWrapper on each child is registered.
        /// </summary>
        void RegChildsReqursive(Transform obj)
        {
            for (int idx = 0; idx < obj.childCount; idx++)
            {
                Transform child = obj.GetChild(idx);
                
                SceneObjectWrapper objTrigger = child.GetComponent<SceneObjectWrapper>();
                if (objTrigger)
                    AddObject(objTrigger);
                RegChildsReqursive(child);
            }
        }

        /// <summary>
        /// Id -1 is never registered; a repeated id replaces the earlier object, so the one met
        /// last in the walk wins.
        /// </summary>
        void AddObject(SceneObjectWrapper obj)
        {
            if (obj.Id == -1)
                return;

            if (m_arObjects.ContainsKey(obj.Id))
            {
                m_arObjects[obj.Id] = obj;
                return;
            }
            m_arObjects.Add(obj.Id, obj);
        }


        void FillObjects(Transform root, List<ISceneObject> objects)
        {
            SceneObjectWrapper[] components = root.GetComponents<SceneObjectWrapper>();
            if (components!= null)
                foreach(SceneObjectWrapper w in components)
                    objects.Add(w);
            for (int i = 0; i < root.childCount; ++i)
                FillObjects(root.GetChild(i), objects);
        }

        #endregion
    }
}

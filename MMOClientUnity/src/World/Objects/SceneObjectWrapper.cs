/*
 * Base MonoBehaviour that exposes a Unity scene object through ISceneObject so it can be addressed
 * and changed by name. Its id comes from a UniqueId component on the same GameObject. Enabled maps
 * to the GameObject's active flag. SetProperty and GetProperty reach public fields by reflection,
 * and each write calls the subclass hooks. ToSerialize exports the id, transform, parent, sibling
 * wrappers and every field marked SynchProperty. Start runs the subclass OnStart before
 * registering the object with NetGame's game listener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using MMO.Client.Unity.Items;
using MMO.Common.Mathv;
using MMO.Common.World;
using SceneObjectTypes = MMO.Common.World.SceneObjectTypes;
using UnityEngine;

namespace MMO.Client.Unity.World.Objects
{
    public abstract class SceneObjectWrapper : MonoBehaviour, ISceneObject
    {
        /// <summary>
        /// Reserved property name that SetProperty routes to Enabled instead of to a field.
        /// </summary>
        const string Prop_Enabled = "$enabled";

        public string Type
        {
            get
            {
                // Runtime class name, for example "Destroyable" for that subclass.
                return GetType().Name;
            }
        }
        public int Id
        {
            get
            {
                // -1 marks an empty cache. The first read requires a UniqueId component on this
                // GameObject, and its id is kept until RebuildId clears the cache.
                if (m_id == -1)
                {
                    UniqueId uid = GetComponent<UniqueId>();
                    m_id = uid.id;
                }
                return m_id;
            }
        }

        public Vec3 Pos
        {
            get
            {
                return new Vec3(transform.position.x, transform.position.y, transform.position.z);
            }
        }

        public Vec3 RotEuler
        {
            get
            {
                return new Vec3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
            }
        }

        public ISceneObject Parent
        {
            get
            {
                if (this.transform.parent == null)
                    return null;

                // Null when the direct parent has no wrapper; ancestors further up are not
                // checked.
                return this.transform.parent.GetComponent<SceneObjectWrapper>();
            }
        }

        [HideInInspector]
        int m_id = -1;

        public bool Updatable
        {
            get
            {
                return this.gameObject.isStatic == false;
            }
        }

        public bool Enabled
        {
            get
            {
                // activeInHierarchy is also false when an ancestor is inactive, while the setter
                // changes only this object's own flag.
                return gameObject.activeInHierarchy;
            }
            set
            {
                if (gameObject == null)
                    return;

                // OnEnabledChanged runs only on an actual change, and after SetActive, so
                // subclasses see the new state.
                if (gameObject.activeInHierarchy != value)
                {
                    this.gameObject.SetActive(value);

                    OnEnabledChanged();
                }
            }
        }

        public bool InReplication
        {
            get;
            set;
        }

        // React the UnityEngine
        public void Start()
        {
            // Subclasses get OnStart before the listener learns of the object, so their setup is
            // done by the time it is registered.
            InReplication = false;
            OnStart();

            NetGame.Instance.GameListener.OnSceneObjectAdded(this);
        }

        // React the UnityEngine
        public void OnEnable()
        {
            OnObjEnable();
        }

        // React the UnityEngine
        public void OnDisable()
        {
            OnObjDisable();
        }

        public void OnUpdate()
        {
        }
        
        public virtual void OnObjEnable()
        {
        }

        public virtual void OnObjDisable()
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnSpawnLocalPlayer(MyItem avatar)
        {

        }
        
        public virtual void Init(Hashtable properties)
        {
        }

        public virtual void HandleEvent(int iEventId, Hashtable param)
        {

        }

        public bool IsHaveProperty(string strName)
        {
            // Type.GetField by name finds any public field, not only those marked SynchProperty.
            var field = GetType().GetField(strName);
            return field != null;
        }

        public bool SetProperty(string strName, object val)
        {
            if (strName == Prop_Enabled)
            {
                // The value must be a boxed bool; anything else makes Value throw.
                Enabled = (val as bool?).Value;
                return true;
            }

            var field = GetType().GetField(strName);
            if (field == null)
            {
                return false;
            }

            // Reflection throws if val cannot be assigned to the field's type. On success both
            // hooks run, the one that carries the value first.
            field.SetValue(this, val);

            OnPropertyChangedWhithValue(strName, val);

            OnPropertyChanged(strName);

            return true;
        }
        
        protected virtual void OnPropertyChangedWhithValue(string strName, object val)
        {
            
        }
        
        protected virtual void OnPropertyChanged(string strName)
        {
        }

        public object GetProperty(string strName)
        {
            var field = GetType().GetField(strName);
            // Null also comes back when the field exists but holds null.
            if (field == null)
            {
                return null;
            }

            return field.GetValue(this);
        }

        public void RebuildId()
        {
            // DestroyImmediate removes the old components at once, so the GetComponent in Id finds
            // the new one. m_id is reset to -1 so that Id reads it again.
            if (null != gameObject.GetComponent<UniqueId>())
            {
                foreach (UniqueId uid in gameObject.GetComponents<UniqueId>())
                {
                    GameObject.DestroyImmediate(uid);
                }
            }
            UniqueId o = gameObject.AddComponent<UniqueId>();
            o.RebuildId();
            m_id = -1;
            m_id = Id;
        }

        public SceneObjectSerializeWrapper ToSerialize()
        {
            SceneObjectSerializeWrapper sw = new SceneObjectSerializeWrapper();

            sw.id = Id;
            sw.enabled = Enabled;
            sw.parentId = Parent == null ? -1 : Parent.Id;
            sw.pos = Pos;
            sw.rot = RotEuler;
            sw.type = Type;
            sw.updatable = Updatable;
            
            sw.brothers = new List<int>();
            foreach (var b in gameObject.GetComponents<SceneObjectWrapper>())
            {
                // brothers lists the other wrappers on the same GameObject, excluding this one.
                if (b != this)
                {
                    sw.brothers.Add(b.Id);
                }
            }

            List<SOPropertyWrapper> properties = new List<SOPropertyWrapper>();
            foreach (FieldInfo finfo in this.GetType().GetFields())
            {
                if (finfo.MemberType == MemberTypes.Field
                    && Attribute.IsDefined(finfo, typeof(SceneObjectTypes.SynchPropertyAttribute)))
                {
                    SOPropertyWrapper p = new SOPropertyWrapper();
                    p.name = finfo.Name;
                    p.value = finfo.GetValue(this);
                    // Null values go out as SceneObjectId -1. References to other wrappers, such
                    // as BigRoket.targetObject, go out as a SceneObjectId holding that wrapper's
                    // Id.
                    if (p.value == null)
                    {
                        p.value = new SceneObjectId { id = -1 };
                    }

                    if (p.value != null)
                    {
                        SceneObjectWrapper tmp = p.value as SceneObjectWrapper;
                        if (tmp != null)
                            p.value = new SceneObjectId {id = tmp.Id};
                    }

                    properties.Add(p);
                }
            }

            sw.properties = properties;
            return sw;
        }

        public void FromSerialize(SceneObjectSerializeWrapper wrapper)
        {
            throw new NotImplementedException();
        }


        protected virtual void OnEnabledChanged()
        {
        }
        

    }
}

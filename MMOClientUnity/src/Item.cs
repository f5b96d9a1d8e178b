using System;
using System.Collections;
using System.Collections.Generic;
using MMO.Client.Unity.Operations;
using MMO.Common;
using MMO.Common.NetData;
using MMO.Common.Operations;
using MMO.Common.World.Rules;
using UnityEngine;

namespace MMO.Client.Unity
{
    /// Something which exists in a game world.
    public abstract class Item
    {
        // Data.

        /// The game this item belongs to.
        private readonly NetGame m_game;

        /// An id by which the client, game and game server can uniquely identify this item.
        private readonly int m_id;

        /// The interest area ids where this camera subscribes visibility events.
        private readonly List<int> m_subscribedInterestAreas;

        /// This item's type.
        private readonly EItemType m_type;

        /// The interest area ids where this item is visible.
        private readonly List<int> m_visibleInterestAreas;

        /// The item may have a player assigned to it.
        private object m_userData;

        // Events.

        /// Signals item was moved;
        public Action<Item, ItemMoved> Moved;

        /// Signals item was teleported;
        public Action<Item> Teleported;

        /// Signals item looks to a point;
        public Action<Item, Vector3> LookingTo;

        /// Signals item state was changed;
        public Action<EItemStates, EItemStates> StateChanged;

        /// Signals item property was received
        public Action<Item> SetProperty;

        /// Signals item was added or removed from it's subscribed interest area list.
        public Action<Item, bool> VisibilityChanged;

        /// Signals item property was changed.
        public Action<Item, string, object> PropertyChanged;

        /// Signals item got new interactor.
        public Action<Item, int, int> AddInteractor;

        /// Signals item remove it's interactor.
        public Action<Item, int> RemoveInteractor;

        /// Signals item was destroyed.
        public Action<Item> OnDestroy;

        /// Signals item shows an emoji.
        public Action<string> OnShowEmoji;

        /// Signals item position synchronization.
        public Action<ItemSynchPos> onItemSynchPos; 

        public Action onJump;
        // Getters.

        /// The user data assigned to this item.
        public object UserData { get { return m_userData; } set { m_userData = value; } }

        /// The game this item belongs to.
        public NetGame Game { get { return m_game; } }

        /// Returns an id by which the client, game and game server can uniquely identify this item.
        public int Id { get { return m_id; } }

        /// Is true if this item's position updates are sent via an interest area on plugin 'InterestArea'.
        public bool InterestAreaAttached { get; private set; }

        /// Is true when this item has been destroyed.
        public bool IsDestroyed { get; set; }

        /// Returns true if this item can be seen anywhere via a subscribed interest area.
        public bool IsVisible { get { return m_visibleInterestAreas.Count > 0; } }

        /// The item's current position in 3D space.
        public Vector3 Position { get; private set; }

        /// The item's current rotation, in degrees, when viewed from above.
        public float Rotation { get; private set; }

        /// The item's position prior to the last update.
        public Vector3 PreviousPosition { get; private set; }

        /// The item's rotation prior to the last update.
        public float PreviousRotation { get; private set; }

        /// The revision of this item's property data, or '-1' if the property data hasn't been received yet.
        public int PropertyRevision { get; private set; }

        /// This item's property data.
        Hashtable m_properties = new Hashtable();
        public Hashtable Property { get { return m_properties; } }

        /// The item's chat text.
        public string Text { get; private set; }

        /// This item's type.
        public EItemType Type { get { return m_type; } }





        public virtual int Team
        {
            get
            {
                object team = Property[CTF.Property_ItemTeam];
                Int32? res = team as Int32?;

                if (res == null)
                {
                    return -1;
                }

                return (System.Int32)res;
            }
        }

        public string Name
        {
            get
            {
                string name = Property[ItemPropertiesName.Name] as string;
                if (name == null)
                {
                    return "";
                }

                return name;
            }
        }
        
        public int Xp
        {
            get
            {
                object xp = Property[ItemPropertiesName.Xp];
                Int32? res = xp as Int32?;

                if (res == null)
                {
                    return 0;
                }

                return (System.Int32)res;
            }
        }

        public int AttackSpeed
        {
            get
            {
                object speed = Property["attack_cd"];
                Int32? res = speed as Int32?;

                if (res == null)
                {
                    return 1000;
                }

                return (System.Int32)res;
            }
        }
        
        public bool IsAiUser
        {
            get
            {
                object ai = Property[ItemPropertiesName.Ai];
                Int32? res = ai as Int32?;

                if (res == null)
                {
                    return false;
                }

                return true;
            }
        }

        public bool IsStaticPos
        {
            get
            {
                object ai = Property[ItemPropertiesName.StaticPos];
                Int32? res = ai as Int32?;

                if (res == null)
                {
                    return false;
                }

                return true;
            }
        }

        public bool IsServerAiUser
        {
            get
            {
                object ai = Property[ItemPropertiesName.ServerAi];
                Int32? res = ai as Int32?;

                if (res == null)
                {
                    return false;
                }

                return true;
            }
        }

        // These fields hold an item's sorted interest area ranges, or are null.
        public float[] ViewDistanceEnter { get; private set; }

        public float[] ViewDistanceExit { get; private set; }
        
        public abstract bool IsMine { get; }

        public EItemStates State { get; private set; }

        // Functions.

        /// Constructor.
        protected Item(int id, EItemType type, NetGame game)
        {
            m_id = id;
            m_game = game;
            m_type = type;
            m_visibleInterestAreas = new List<int>();
            m_subscribedInterestAreas = new List<int>();
            PropertyRevision = (int)EItemRevisions.INVALID_REVISION;
        }

        public bool AddSubscribedInterestArea(int cameraId)
        {
            if (m_subscribedInterestAreas.Contains(cameraId))
                return false;

            m_subscribedInterestAreas.Add(cameraId);
            return true;
        }

        public bool AddVisibleInterestArea(int cameraId)
        {
            if (m_visibleInterestAreas.Contains(cameraId))
                return false;

            m_visibleInterestAreas.Add(cameraId);
            if (m_visibleInterestAreas.Count == 1 && VisibilityChanged != null)
                VisibilityChanged(this, true);
            return true;
        }

        /// Get item's inital properties.
        public void GetInitialProperties()
        {
            Operations.GetProperties.SendRequest(m_game, this, null);
        }

        /// Get item's properties.
        public void GetProperties()
        {
            Operations.GetProperties.SendRequest(m_game, this, null);
        }
        
        public void OnSetPropertiesFromSv(Hashtable props, int iRevision)
        {
            if(IsMine && iRevision <= PropertyRevision)
            {
                return;
            }

            m_properties = props;
            PropertyRevision = iRevision;

            if (SetProperty != null)
            {
                SetProperty(this);
            }
        }

        public void OnChangePropertiesFromSv(Hashtable props, int iRevision)
        {
            //Ignore sync while we havent uniq state front server. Or target string is my own.
            if(IsMine && iRevision <= PropertyRevision)
            {
                return;
            }

            PropertyRevision = iRevision;

            foreach (object key in props.Keys)
            {
                if (m_properties.ContainsKey(key))
                {
                    m_properties[key] = props[key];
                }
                else
                {
                    m_properties.Add(key, props[key]);
                }

                if(PropertyChanged != null)
                {
                    PropertyChanged(this, key as string, props[key]);
                }
            }
        }

        public void MakeVisibleToSubscribedInterestAreas()
        {
            foreach (int cameraId in m_subscribedInterestAreas)
                AddVisibleInterestArea(cameraId);
        }

        public bool RemoveSubscribedInterestArea(int cameraId)
        {
            return m_subscribedInterestAreas.Remove(cameraId);
        }

        public bool RemoveVisibleInterestArea(int cameraId)
        {
            if (!m_visibleInterestAreas.Remove(cameraId))
                return false;

            if (m_visibleInterestAreas.Count == 0 && VisibilityChanged != null)
                VisibilityChanged(this, false);
            return true;
        }

        public void ResetPreviousPosition()
        {
            PreviousPosition = Vector3.zero;
        }

        // Setters.

        /// Sets whether an interest area is attached to this item.
        public virtual void SetInterestAreaAttached(bool attached)
        {
            InterestAreaAttached = attached;
        }

        /// Sets the distance ranges where this item is visible.
        public virtual void SetInterestAreaViewDistance(float[] viewDistanceEnter, float[] viewDistanceExit)
        {
            ViewDistanceEnter = viewDistanceEnter;
            ViewDistanceExit = viewDistanceExit;
        }

        public virtual void ChangeWeaponInSlot(ItemChangeWeaponInSlot data)
        {
        }

        public virtual void ChangeWeaponState(ItemWeaponChangeState data)
        {

        }


        public void LookTo(Vector3 point)
        {
            if (LookingTo != null)
            {
                LookingTo(this, point);
            }
        }

        /// Signals this item has been moved.
        public void Move(ItemMoved itemMove)
        {
            PreviousPosition = Position;

            Position = new Vector3(itemMove.m_position.x, itemMove.m_position.y, itemMove.m_position.z);
            OnMoved(itemMove);

            // Propagate the event.
            if (Moved != null)
            {
                Moved(this, itemMove);
            }
        }

        /// Signals this item has been teleported.
        public void Teleport(Vector3 position, float rotation)
        {
            Position = position;
            Rotation = rotation;

            // Propagate the event.
            if (Teleported != null)
            {
                Teleported(this);
            }
        }

        public void OnItemSynchPos(ItemSynchPos data)
        {
            if(onItemSynchPos != null)
            {
                onItemSynchPos(data);
            }
        }

        /// Tells this item to try move.
        virtual public bool RequestMove(float movePower, float rotatePower, Vector3 pos) { return false; }

        /// Tells this item to try look to point.
        virtual public bool RequestLookToPoint(Vector3 vTargetPos){ return false; }

        /// Tells this item to try jump.
        virtual public bool RequestJump(){ return false; }

        public virtual void OnChangeState(EItemStates newState, EItemStates oldState)
        {
            State = newState;

            if (StateChanged != null)
            {
                StateChanged(newState, oldState);
            }
        }

        public virtual void SetText(string text)
        {
            Text = text;
        }

        public void Destroy()
        {
            if(OnDestroy != null)
            {
                OnDestroy(this);
            }
        }

        // Internals.

        private void OnMoved(ItemMoved move)
        {
            PreviousRotation = Rotation;
            Rotation = move.m_rotation;
        }
    }
}

/*
 * Client-side view of a bonus spawn point whose fields marked SynchProperty hold its state. When a
 * change is reported by field name, haveBonus shows or hides m_view, and a new bonusId is passed
 * to onChangeBonus listeners.
 */
using MMO.Common.World.SceneObjectTypes;
using UnityEngine;
using MMO.Common.Operations;
using System;
using MMO.Common.World;
using MMO.Client.Unity.World.Objects;

namespace MMO.Server.World.Objects
{
    /// <summary>
    /// RequireComponent makes Unity add a BoxCollider to any object that gets this component.
    /// </summary>
    [RequireComponent(typeof(BoxCollider))]
    public class BonusGenerator : SceneObjectWrapper
    {
        [SynchProperty]public int bonusId;
        [SynchProperty]public bool haveBonus;
        [SynchProperty]public float cooldown;
        [SynchProperty]public float radius;
        [SynchProperty]public int bonusType;
        public bool m_autoPickUp = false;
        public Transform m_view;
        public Action<int> onChangeBonus;


        protected override void OnPropertyChanged(string strName)
        {
            // Both reactions need m_view assigned; without it, a bonusId change raises no
            // onChangeBonus call either.
            if (m_view != null && strName == "haveBonus")
            {
                m_view.gameObject.SetActive(haveBonus);
            }

            if (m_view != null && strName == "bonusId")
            {
                if (onChangeBonus != null)
                {
                    onChangeBonus(bonusId);
                }
            }
        }


        [SynchPropertyAttribute]
        public int fixedBonusId = -1;
    }
}

/*
 * Draws a circular game zone from synchronized fields. When radius, centerX or centerY changes,
 * the particle view is enabled, moved to the zone center and given that radius.
 */
using MMO.Common.World.SceneObjectTypes;
using UnityEngine;
using MMO.Common.Operations;

namespace MMO.Server.World.Objects
{
    public class GameZone : MMO.Client.Unity.World.Objects.SceneObjectWrapper
    {
        [SynchProperty] public float radius;
        [SynchProperty] public float centerX;
        [SynchProperty] public float centerY;
        [SynchProperty] public float speed;
        [SynchProperty] public float startDelay;
        [SynchProperty] public float targetRadius;
        [SynchProperty] public float targetCenterX;
        [SynchProperty] public float targetCenterY;

        public ParticleSystem m_view;
        public Transform m_targetView;

        protected override void OnPropertyChanged(string strName)
        {
            if(strName == "radius" 
                || strName == "centerX"
                || strName == "centerY")
            { 
                m_view.gameObject.SetActive(true);
                // centerY is placed on the world Z axis, and the height is fixed at 0.
                m_view.transform.position = new Vector3(centerX, 0, centerY);
                // ShapeModule is a struct that writes through to its particle system, so setting
                // radius on this copy takes effect.
                ParticleSystem.ShapeModule shapData = m_view.shape;
                shapData.radius = radius;
            }
        }
    }
}

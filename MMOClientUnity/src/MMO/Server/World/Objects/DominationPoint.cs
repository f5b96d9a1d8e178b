/*
 * Colors a capture point by the local avatar's team. OnStart gives every child mesh renderer one
 * created material and collects the particle systems beneath them. For teamId and captureProgress
 * changes, OnPropertyChanged switches marker objects, material color and particle start colors,
 * and forwards the values to listeners. Changes are ignored until NetGame.Instance.Avatar exists,
 * so OnSpawnLocalPlayer replays both properties once the avatar spawns, and OnDestroy frees the
 * created material.
 */
using MMO.Common.World.SceneObjectTypes;
using System.Collections.Generic;
using UnityEngine;
using MMO.Common.Operations;
using System;
using MMO.Client.Unity.World.Objects;

namespace MMO.Server.World.Objects
{
    public class DominationPoint : SceneObjectWrapper
    {
        [SynchProperty] public int teamId;
        [SynchProperty] public float captureProgress;
        [SynchProperty] public int captureTeam;
        [SynchProperty] public float radius;
        [SynchProperty] public float captureSpeed;

        private List<ParticleSystem> m_pointDecorPaticles = new List<ParticleSystem>();

        public Transform m_initPoint;
        public Transform m_frendPoint;
        public Transform m_enamyPoint;
        public Transform m_captureState;
        public string m_name;

        public Action<float> onChangeCaptureProgress;
        public Action<int> onChangeTeam;


        Material m_colorizeMaterial;

        public override void OnStart()
        {
            base.OnStart();
            // The material is made here and assigned to each renderer, so one SetColor call later
            // recolors all of them together.
            m_colorizeMaterial = new Material(Shader.Find("VC_Standard"));
            m_colorizeMaterial.SetColor("_FirstColor", Color.white);

            foreach (MeshRenderer renderer in gameObject.GetComponentsInChildren<MeshRenderer>())
            {
                renderer.material = m_colorizeMaterial;

                // Only particle systems under a mesh renderer's object are collected, and they are
                // the ones later recolored by team.
                foreach (ParticleSystem particle in renderer.gameObject.GetComponentsInChildren<ParticleSystem>())
                {
                    m_pointDecorPaticles.Add(particle);
                }
            }

            foreach (ParticleSystem particle in m_pointDecorPaticles)
            {
                // Starts in the neutral look, translucent white with alpha 0.15, which matches the
                // teamId 0 case below.
                particle.startColor = new Color(1, 1, 1, 0.15f);
            }

        }

        /// <summary>
        /// A material created in code is not freed along with the object, so it is destroyed here
        /// explicitly.
        /// </summary>
        void OnDestroy()
        {
            if (m_colorizeMaterial != null)
                Destroy(m_colorizeMaterial);
        }

        public override void OnSpawnLocalPlayer(Client.Unity.Items.MyItem avatar)
        {
            base.OnSpawnLocalPlayer(avatar);
            // Both handlers returned early while there was no avatar, so the current values are
            // applied now.
            OnPropertyChanged("teamId");
            OnPropertyChanged("captureProgress");
        }

        protected override void OnPropertyChanged(string strName)
        {
            // The team comparison below needs the avatar, so listeners are not called before it
            // exists either.
            if(Client.Unity.NetGame.Instance.Avatar == null)
            {
                return;
            }

            if (strName == "teamId")
            {
                if (onChangeTeam != null)
                {
                    onChangeTeam(teamId);
                }

                // The friendly check comes first. For an avatar on team 2: teamId 2 gives green,
                // teamId 0 gives neutral white, and teamId 1 gives red. An avatar whose Team is 0
                // sees an unowned point as green.
                if (Client.Unity.NetGame.Instance.Avatar.Team == teamId)
                {
                    m_frendPoint.gameObject.SetActive(true);
                    m_enamyPoint.gameObject.SetActive(false);
                    m_initPoint.gameObject.SetActive(false);
                    m_colorizeMaterial.SetColor("_FirstColor", Color.green);

                    foreach (ParticleSystem particle in m_pointDecorPaticles)
                    {
                        particle.startColor = new Color(0, 1, 0, 0.15f);
                    }
                }
                else if (teamId == 0)
                {
                    m_frendPoint.gameObject.SetActive(false);
                    m_enamyPoint.gameObject.SetActive(false);
                    m_initPoint.gameObject.SetActive(true);
                    m_colorizeMaterial.SetColor("_FirstColor", new Color(1, 1, 1, 0.15f));

                    foreach (ParticleSystem particle in m_pointDecorPaticles)
                    {
                        particle.startColor = new Color(1, 1, 1, 0.15f);
                    }
                }
                else
                {
                    m_frendPoint.gameObject.SetActive(false);
                    m_enamyPoint.gameObject.SetActive(true);
                    m_initPoint.gameObject.SetActive(false);
                    m_colorizeMaterial.SetColor("_FirstColor", new Color(1, 0, 0, 1));

                    foreach (ParticleSystem particle in m_pointDecorPaticles)
                    {
                        particle.startColor = new Color(1, 0, 0, 0.15f);
                    }
                }
            }

            if (strName == "captureProgress")
            {
                if(onChangeCaptureProgress != null)
                {
                    onChangeCaptureProgress(captureProgress);
                }

                // The indicator appears only above 0.1. A progress of 0.05 keeps it hidden, while
                // 0.2 shows it.
                if(captureProgress > 0.1f)
                {
                    m_captureState.gameObject.SetActive(true);
                }
                else
                {
                    m_captureState.gameObject.SetActive(false);
                }
            }
        }
    }
}

/*
 * Scene trigger volume with a synchronized activation rule, box size and list of object ids, which
 * ToSerialize exports. In the editor it draws a translucent green box of that size at its
 * position.
 */
using System.Collections.Generic;
using MMO.Common.Mathv;
using MMO.Common.World;
using SceneObjectTypes = MMO.Common.World.SceneObjectTypes;
using UnityEngine;

namespace MMO.Client.Unity.World.Objects
{
    public class ActivationTrigger : SceneObjectWrapper
    {
        [SceneObjectTypes.SynchProperty]
        public SceneObjectTypes.EActivationRule activationRule;

        [SceneObjectTypes.SynchProperty]
        public Vec3 bound;
        [SceneObjectTypes.SynchProperty]
        public List<int> objects;

        public void OnDrawGizmos()
        {
            Gizmos.color = new Color(0.4f, 1f, 0.3f, 0.7f);
            Gizmos.DrawCube(this.transform.position, new Vector3(bound.x, bound.y, bound.z));
        }
    }
}

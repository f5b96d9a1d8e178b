/*
 * Spawns a pooled effect from a prefab at a given position and rotation.
 */
using MMO.Common.Utils;
using UnityEngine;

namespace MMO.Client.Unity.World
{
    public interface IPoolObjectsFactory
    {
        global::MMO.Client.Unity.Utils.ObjectInPool SpawnEffect(Transform prefab, Vector3 vPos, Quaternion qRol, float fNotUseTime);
    }
}

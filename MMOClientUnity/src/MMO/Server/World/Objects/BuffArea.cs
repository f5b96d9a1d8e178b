/*
 * Declares a buff area's synchronized state (team, radius, cooldown, interactor id and power) and
 * adds no behaviour of its own.
 */
using MMO.Common.World.SceneObjectTypes;
using UnityEngine;
using MMO.Common.Operations;

namespace MMO.Server.World.Objects
{
    public class BuffArea : MMO.Client.Unity.World.Objects.SceneObjectWrapper
    {
        [SynchProperty]public int teamId;
        [SynchProperty]public float radius;
        [SynchProperty]public float cooldown;
        [SynchProperty]public int interactorId;
        [SynchProperty]public float power;
    }
}

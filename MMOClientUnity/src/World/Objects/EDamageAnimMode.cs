/*
 * Declares three modes, NONE, UNDERGROUND and FRAMES, numbered 0 to 2.
 */
using System;
using MMO.Client.Unity.Utils;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MMO.Client.Unity.World.Objects
{
    public enum EDamageAnimMode
    {
        NONE,
        UNDERGROUND,
        FRAMES,
    }
}

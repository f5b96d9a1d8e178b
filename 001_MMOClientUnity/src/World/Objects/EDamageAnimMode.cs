using System;
using MMO.Client.Unity.Graph;
using MMO.Client.Unity.Utils;
using MMO.Client.Unity.World.Settings;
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

/*
 * Holds the property keys of an activation trigger object: its activation rule, its bound and its
 * object list.
 */
using MMO.Common.Mathv;

namespace MMO.Common.World.SceneObjectTypes
{
    public static class ActivationTrigger
    {
        public static readonly string activationRule = "activationRule";
        public static readonly string bound = "bound";
        public static readonly string objects = "objects";
    }
}

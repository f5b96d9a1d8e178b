/*
 * Gives each RebuildId call the next value of a static counter shared by all instances, starting
 * at 1.
 */
using UnityEngine;

namespace MMO.Client.Unity.World.Objects
{
    public class UniqueId : MonoBehaviour
    {
        public int id;
        static int s_oldId = 0;

        public void RebuildId()
        {
            s_oldId++;
            this.id = s_oldId;
        }
    }
}

/*
 * Holds the property keys of a destroyable object (hp, team id, dead flag and bound) and its death
 * and revive events.
 */
using MMO.Common.Mathv;

namespace MMO.Common.World.SceneObjectTypes
{
	public static class Destroyable
	{
		public static readonly string hp = "hp";
        public static readonly string teamId = "teamId";
        public static readonly string isDead = "isDead";
        public static readonly string bound = "bound";

		public enum Events	{ ON_DEATH, ON_REVIVE, }


	}
}

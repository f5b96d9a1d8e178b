/*
 * Holds the property keys of a spawn point: prototype, maximum count and delay.
 */
using MMO.Common.Mathv;

namespace MMO.Common.World.SceneObjectTypes
{
	public static class SpawnPoint
	{
		public static readonly string Prototype = "prototype";
		public static readonly string MaxCount = "max_count";
		public static readonly string Delay = "delay";
	}
}

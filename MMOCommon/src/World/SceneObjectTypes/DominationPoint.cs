/*
 * Holds the property keys of a domination point: team id, capture progress, radius, capture speed
 * and capture team.
 */
using MMO.Common.Mathv;

namespace MMO.Common.World.SceneObjectTypes
{
	public static class DominationPoint
	{
		public static readonly string TeamId = "teamId";
		public static readonly string CaptureProgress = "captureProgress";
		public static readonly string Radius = "radius";
		public static readonly string CaptureSpeed = "captureSpeed";
		public static readonly string CaptureTeam = "captureTeam";
	}
}

/*
 * Holds a shared limit of eight weapons as a compile-time constant.
 */
namespace MMO.Common
{
	public class Constants
	{
        public const int MAX_WEAPONS_COUNT = 8;
	}
}

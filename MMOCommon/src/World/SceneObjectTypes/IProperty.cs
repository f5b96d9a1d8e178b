/*
 * A property takes its value as an untyped object.
 */
namespace MMO.Common.World.SceneObjectTypes
{
    public interface IProperty
	{
		void SetValue(object val);
	}
}

/*
 * Contracts for a scene made of objects with named properties, optional per-frame updates and
 * serialize wrappers, plus a rules hook that receives property changes.
 */
using MMO.Common.Mathv;
using System.Collections;

namespace MMO.Common.World
{
	public interface ISceneRules {
		void OnRulesPropertyChanged(string strName, object property);
	}

    public interface ISceneObject
	{
        string Type { get; }

        int Id { get; }
        Vec3 Pos { get; }
        Vec3 RotEuler { get; }
        ISceneObject Parent { get; }
        bool Updatable { get; }

        bool Enabled { get; set; }

        /// <summary>
        /// Init takes a Hashtable, so property values arrive untyped and are read back as object
        /// through GetProperty.
        /// </summary>
        void Init(Hashtable properties);
        void OnUpdate();

        bool IsHaveProperty(string strName);
        bool SetProperty(string strName, object val);
        object GetProperty(string strName);

        SceneObjectSerializeWrapper ToSerialize();
        void FromSerialize(SceneObjectSerializeWrapper wrapper);
    }

    public interface IScene
	{
        string Name { get; }
        ISceneObject[] Objects { get; }
        ISceneRules Rules { get; }

        bool Load(string strFileName);
        void Update();
        SceneSerializeWrapper ToSerialize();
        void FromSerialize(SceneSerializeWrapper wrapper);
    }

}

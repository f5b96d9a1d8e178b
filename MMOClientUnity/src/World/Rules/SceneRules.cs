/*
 * Base for game rules objects: a replicated property change is looked up by name as a field
 * through reflection and its current value reported to the game listener; subclasses override
 * spawn delay and game-end handling.
 */
using MMO.Client.Unity.World.Objects;
using MMO.Common.World;
using System.Reflection;
using UnityEngine;

namespace MMO.Client.Unity.World.Rules
{
    /// <summary>
    /// Game rules 
    /// </summary>
    public class SceneRules : SceneObjectWrapper, ISceneRules
    {
        protected override void OnPropertyChanged(string strName)
        {
            // GetField finds only public fields, so a name with no matching public field leaves
            // finfo null and the next line throws.
            FieldInfo finfo = GetType().GetField(strName);
            OnRulesPropertyChanged(strName, finfo.GetValue(this));
        }

        public virtual void OnRulesPropertyChanged(string strName, object property)
        {
            NetGame.Instance.GameListener.OnGameRulesPropertyChanged(NetGame.Instance, strName, property);
        }


        public virtual float GetSpawnDelay()
        {
            return 0;
        }

        public virtual void OnGameEnd(MMO.Common.NetData.GameEnd data)
        {

        }

    }
}

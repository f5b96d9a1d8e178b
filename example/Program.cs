// Does the engine's part and no more: builds the GameObjects, calls Start() on each the way the
// engine does, then Update() for a number of frames while Time.time moves on.
using MMO.Client.Unity;
using MMO.Client.Unity.World;
using MMO.Client.Unity.World.Objects;
using UnityEngine;

namespace MMO.Example
{
    public static class Program
    {
        public static void Main()
        {
            var start = new GameObject("Start").AddComponent<ClientStart>();

            var scene = new GameObject("Scene").AddComponent<Scene>();
            var spawn = new GameObject("SpawnPoint");
            spawn.transform.parent = scene.transform;
            spawn.AddComponent<UniqueId>().id = 1;
            var spawnPoint = spawn.AddComponent<PlayerSpawnPoint>();

            start.Start();
            scene.Start();
            spawnPoint.Start();

            for (int frame = 1; frame <= 10; ++frame)
            {
                Time.time = frame * 0.1f;
                start.Update();
                scene.Update();
            }
        }
    }
}

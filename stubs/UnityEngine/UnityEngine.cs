// Stand-in for the Unity engine, not Unity: scenes, their root objects and the player prefs live in memory,
// and Debug writes to the console. Only the members that Lorlebex, its tests and its example call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;

            SceneManagement.SceneManager.GetActiveScene().roots?.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static bool HasKey(string key)
        {
            return ints.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    namespace SceneManagement
    {
        public struct Scene
        {
            public string name;

            internal List<GameObject> roots;

            public bool IsValid()
            {
                return roots != null;
            }

            public GameObject[] GetRootGameObjects()
            {
                return roots.ToArray();
            }
        }

        public static class SceneManager
        {
            static List<Scene> scenes = new List<Scene>();

            static Scene activeScene;

            public static Scene CreateScene(string sceneName)
            {
                var scene = new Scene { name = sceneName, roots = new List<GameObject>() };

                scenes.Add(scene);

                return scene;
            }

            /// <summary>
            /// Accepts any scene, even an invalid one, and returns nothing, unlike Unity, whose
            /// SetActiveScene returns a bool and refuses a scene that is not loaded.
            /// </summary>
            public static void SetActiveScene(Scene scene)
            {
                activeScene = scene;
            }

            public static Scene GetActiveScene()
            {
                return activeScene;
            }

            public static Scene GetSceneByName(string name)
            {
                return scenes.Find(scene => scene.name == name);
            }
        }
    }
}

/*
 * Finds top-level GameObjects by exact name in the active scene or in a named scene. When the
 * scene is invalid or no root matches, it logs an error and returns null. It also offers a helper
 * that activates an object only the first time a PlayerPrefs key is seen, and one that formats the
 * current local time as a string.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Lorlebex
{
    public class Hierarchy
    {
        public static GameObject FindRoot(string gameObjectName)
        {
            // The active scene is fetched again through its name, so if several loaded scenes
            // share that name, whichever one GetSceneByName returns is the one searched.
            var scene = SceneManager.GetSceneByName(SceneManager.GetActiveScene().name);

            if (scene.IsValid())
            {
                var rootGameObjects = scene.GetRootGameObjects();

                if(rootGameObjects.Length != 0)
                {
                    // Only root objects are compared, so a matching child deeper in the hierarchy
                    // is never found, and the first match in root order wins.
                    for (int i = 0; i < rootGameObjects.Length; i++)
                    {
                        var go = rootGameObjects[i];

                        if (go.name == gameObjectName)
                            return go;
                    }
                }

                Debug.LogError("Can not find GameObject in the name \"" + gameObjectName + "\".");
            }

            else Debug.LogError("Specified scene \"" + SceneManager.GetActiveScene().name + "\" is invalid.");

            return null;
        }

        public static GameObject FindRootInScene(string sceneName, string gameObjectName)
        {
            var scene = SceneManager.GetSceneByName(sceneName);

            if (scene.IsValid())
            {
                var rootGameObjects = scene.GetRootGameObjects();

                if (rootGameObjects.Length != 0)
                {
                    for (int i = 0; i < rootGameObjects.Length; i++)
                    {
                        var go = rootGameObjects[i];

                        if (go.name == gameObjectName)
                            return go;
                    }
                }

                Debug.LogError("Can not find GameObject in the name \"" + gameObjectName + "\".");
            }

            else Debug.LogError("Specified scene \"" + sceneName + "\" is invalid.");

            return null;
        }

        public static void SetActiveOnce(GameObject obj, string uniqueID)
        {
            // Only the key's presence is checked, so once it is set later calls do nothing, even
            // after the object is deactivated, until the key is deleted from PlayerPrefs.
            if (!PlayerPrefs.HasKey(uniqueID))
            {
                PlayerPrefs.SetInt(uniqueID, 1);

                obj.SetActive(true);
            }
        }

        /// <summary>
        /// This function returns the current time as a <see cref="string"/> in "ddMMyyyyHHmmss" format.
        /// </summary>
        public static string DataTimeToString()
        {
            return System.DateTime.Now.ToString("ddMMyyyyHHmmss");
        }
    }
}

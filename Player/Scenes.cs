// The player's part: what the scenes of the bundles hold that code looks up without creating it.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    public static class Scenes
    {
        public static void Register()
        {
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        /// <summary>
        /// The login scene holds the main camera with the login scene's helper on it, which the login
        /// module takes from Camera.main.
        /// </summary>
        static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (!string.Equals(scene.name, "MT_CreatRole", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            var camera = new GameObject("Main Camera");
            camera.SetActive(false);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            ViewPrefabs.AddWidgets(camera, camera.AddComponent(Scripts.Find("LoginSceneHelper")), 0, NewChild);
            camera.SetActive(true);
        }

        static GameObject NewChild(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }
    }
}

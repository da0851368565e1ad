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
        /// module takes from Camera.main; a world scene holds the main camera under its moving root.
        /// </summary>
        static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (scene.name.StartsWith("World", StringComparison.OrdinalIgnoreCase))
            {
                AddWorldCamera();
                return;
            }
            if (!string.Equals(scene.name, "MT_CreatRole", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            var camera = new GameObject("Main Camera");
            camera.SetActive(false);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            Component helper = camera.AddComponent(Scripts.Find("LoginSceneHelper"));
            ViewPrefabs.AddWidgets(camera, helper, 0, NewChild);
            AddRoleItems(camera, helper);
            camera.SetActive(true);
        }

        /// <summary>The world camera: CWorldPlay moves its root (transMove) and takes the camera from Camera.main.</summary>
        static void AddWorldCamera()
        {
            var root = new GameObject("CameraRoot");
            var camera = NewChild(root, "Main Camera");
            camera.SetActive(false);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            Component animate = camera.AddComponent(Scripts.Game.GetType("LiteExtra.CameraMoveAndAnimate"));
            animate.GetType().GetField("transMove").SetValue(animate, root.transform);
            ViewPrefabs.AddWidgets(camera, animate, 0, NewChild);
            camera.SetActive(true);
        }

        /// <summary>The scene's stand for each career of the create-role window: its job id and place.</summary>
        static void AddRoleItems(GameObject camera, Component helper)
        {
            Type itemType = Scripts.Find("CreateRoleItem");
            Array items = Array.CreateInstance(itemType, ViewPrefabs.Careers.Length);
            for (int i = 0; i < items.Length; i++)
            {
                object item = Activator.CreateInstance(itemType);
                itemType.GetField("jobId").SetValue(item, ViewPrefabs.Careers[i]);
                itemType.GetField("transform").SetValue(item, NewChild(camera, "Role" + ViewPrefabs.Careers[i]).transform);
                items.SetValue(item, i);
            }
            helper.GetType().GetField("roleItems").SetValue(helper, items);
        }

        static GameObject NewChild(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }
    }
}

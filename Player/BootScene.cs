// The player's part: what Unity's boot scene holds and the code looks up without creating it.
using UnityEngine;

namespace Player
{
    public static class BootScene
    {
        /// <summary>The cameras BomberUiManager finds by name.</summary>
        public static readonly string[] UiCameras = { "2dUI Camera", "3dUI Camera", "2dUI High Camera", "3dUI High Camera", "2dUI Top Camera" };

        /// <summary>
        /// Creates the UI roots, each with its camera as first child (BomberUiManager shows the views
        /// under the camera's parent), the switch of their touch, then the Main object with the settings of a built player:
        /// not the editor, and the bale type that the environment's BALE_TYPE names, by default that of a debug build with
        /// the platform's SDK (DebugSDK: the SDK's sign-in and payment, the debug server list; Debug: the login window's
        /// own sign-in by user name and password). The scene file names its scripts, so they are reached by name, as Unity does.
        /// </summary>
        public static GameObject Load()
        {
            // The player settings' version, in the five parts RENLABEXGameVersion reads (big.apk.dll.res.sqyx).
            Application.version = "1.0.0.0.0";
            Application.isEditor = false;
            var cameras = new UICamera[UiCameras.Length];
            foreach (string name in UiCameras)
            {
                var root = new GameObject("UI Root " + name.Substring(0, name.Length - " Camera".Length));
                root.AddComponent<UIRoot>();
                var camera = new GameObject(name);
                camera.transform.SetParent(root.transform, false);
                // A 2D UI's camera is orthographic, as NGUI makes it (a touch's screen point maps back onto the UI's plane).
                camera.AddComponent<Camera>().orthographic = name.StartsWith("2dUI");
                cameras[System.Array.IndexOf(UiCameras, name)] = camera.AddComponent<UICamera>();
                Object.DontDestroyOnLoad(root);
            }
            // The switch of the UI cameras' touch (NGUIHandlerImp hands itself to Main on its Start).
            Component touch = new GameObject("NGUIHandler").AddComponent(Scripts.Find("NGUIHandlerImp"));
            PrefabLists.SetField(touch, "uiCameras", cameras);
            Object.DontDestroyOnLoad(touch.gameObject);
            var main = new GameObject("Main");
            // Inactive until its settings are in, as a scene's objects wake with their saved fields.
            main.SetActive(false);
            string baleType = System.Environment.GetEnvironmentVariable("BALE_TYPE");
            PrefabLists.SetField(main.AddComponent(Scripts.Find("Main")), "ESelectBaleType",
                baleType == null ? E_SelectBaleType.DebugSDK : System.Enum.Parse<E_SelectBaleType>(baleType));
            main.SetActive(true);
            return main;
        }
    }
}

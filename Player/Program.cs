// The player's part: does what the Unity player does for this game and no more: loads the boot scene, runs frames,
// and between frames passes typed lines to the scene:
//   click <object path>         a click on the object, as NGUI's UICamera sends it ("name#n": the n-th of that name)
//   type <object path> <text>   sets the text of the input on the object
//   frames <n>                  lets n frames run before the next line is read
//   show                        prints the active objects with their labels' text and the toggles that are on
//                               (the blank renderer's screen)
//   quit
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            }) { IsBackground = true };

            ViewPrefabs.Register();
            Scenes.Register();
            BootScene.Load();
            reader.Start();

            int wait = 0;
            while (!EngineLoop.quitRequested)
            {
                EngineLoop.Run(1);
                if (wait > 0)
                {
                    wait--;
                    continue;
                }
                string command;
                if (!lines.TryTake(out command))
                {
                    if (lines.IsCompleted)
                    {
                        break;
                    }
                    continue;
                }
                wait = Execute(command);
                if (wait < 0)
                {
                    break;
                }
            }
            Application.Quit();
            EngineLoop.Run(1);
            // The player's end ends the game's threads too (ATPackage's send thread never returns).
            Environment.Exit(0);
            return 0;
        }

        /// <summary>Runs one typed line; gives the frames to let pass before the next, or -1 to quit.</summary>
        public static int Execute(string command)
        {
            string[] parts = command.Trim().Split(new[] { ' ' }, 2);
            string rest = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "":
                    return 0;
                case "quit":
                    return -1;
                case "frames":
                    int n;
                    return int.TryParse(rest, out n) && n > 0 ? n : 0;
                case "show":
                    Console.Write(Screen());
                    return 0;
                case "click":
                    GameObject target = Find(rest);
                    if (target != null)
                    {
                        UICamera.SendClick(target);
                    }
                    return 0;
                case "type":
                    // Paths hold spaces ("2dUI Camera"): the path is the longest start of the line
                    // that names an active object, the text is what follows it.
                    for (int end = rest.Length; end > 0; end = rest.LastIndexOf(' ', end - 1))
                    {
                        GameObject field = GameObject.Find(rest.Substring(0, end));
                        UIInput input = field != null ? field.GetComponent<UIInput>() : null;
                        if (input != null)
                        {
                            input.value = rest.Substring(end).Trim();
                            return 0;
                        }
                    }
                    Console.WriteLine("no input at " + rest);
                    return 0;
                default:
                    Console.WriteLine("commands: click <path> | type <path> <text> | frames <n> | show | quit");
                    return 0;
            }
        }

        static GameObject Find(string path)
        {
            GameObject go = GameObject.Find(path) ?? FindNth(path);
            if (go == null)
            {
                Console.WriteLine("no active object " + path);
            }
            return go;
        }

        /// <summary>
        /// The cells of a list share one name: a path part "name#n" is the n-th active child of that name (as `show`
        /// lists them), e.g. ".../m_aListControl/welfarewindow_signlistmodel(Clone)#2/m_aObjCanReceive".
        /// </summary>
        static GameObject FindNth(string path)
        {
            string[] parts = path.Split('/');
            int first = Array.FindIndex(parts, part => part.Contains('#'));
            GameObject go = first > 0 ? GameObject.Find(string.Join("/", parts, 0, first)) : null;
            for (int i = first; go != null && i < parts.Length; i++)
            {
                string[] name = parts[i].Split('#');
                int n = name.Length > 1 ? int.Parse(name[1]) : 1;
                Transform parent = go.transform;
                go = null;
                for (int c = 0; c < parent.childCount && go == null; c++)
                {
                    Transform child = parent.GetChild(c);
                    if (child.name == name[0] && child.gameObject.activeInHierarchy && --n == 0)
                    {
                        go = child.gameObject;
                    }
                }
            }
            return go;
        }

        /// <summary>Every active object by its path, with the text of its label or input.</summary>
        public static string Screen()
        {
            var text = new StringBuilder();
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                if (t.parent == null)
                {
                    Show(t, t.name, text);
                }
            }
            return text.ToString();
        }

        static void Show(Transform t, string path, StringBuilder text)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            text.Append(path);
            UILabel label = t.GetComponent<UILabel>();
            if (label != null && !string.IsNullOrEmpty(label.text))
            {
                text.Append("  \"").Append(label.text).Append('"');
            }
            UIInput input = t.GetComponent<UIInput>();
            if (input != null)
            {
                text.Append("  [").Append(input.value).Append(']');
            }
            UIToggle toggle = t.GetComponent<UIToggle>();
            if (toggle != null && toggle.value)
            {
                text.Append("  (on)");
            }
            text.Append('\n');
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                Show(child, path + "/" + child.name, text);
            }
        }
    }
}

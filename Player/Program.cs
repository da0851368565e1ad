// The player's part: does what the Unity player does for this game and no more: loads the boot scene, runs frames,
// and between frames passes typed lines to the scene:
//   click <object path>         a click on the object, as NGUI's UICamera sends it ("name#n" in the path: the n-th
//                               active child of that name, where a list holds copies of one prefab)
//   type <object path> <text>   sets the text of the input on the object
//   drag <object path> <from path> <to path>
//                               a touch that the object's collider takes, pressed where the second object is, moved to
//                               the third and let go there (a piece of a jigsaw, which the code moves only by dragging)
//   hold <object path> <n>      a touch held on the object for n frames, then let go (the pet window's feed items feed
//                               the pet while they are held)
//   frames <n>                  lets n frames run before the next line is read
//   show                        prints the active objects with their labels' text, the toggles that are on and the fill
//                               of a partly filled sprite (the blank renderer's screen), and an empty line after them
//   quit
// A click or type whose object is not active yet waits for it as a user waits for a window: the frames run on, and
// only after 1200 frames without it (20 s at 60 frames a second; longer where a loaded machine runs the game's frames
// slower) does the line print "no active object …" / "no input at …" and the next line come.
// The boot scene's one setting is the environment's BALE_TYPE, Main's bale type (E_SelectBaleType): DebugSDK where it
// is not set, Debug for a Debug build's own sign-in (BALE_TYPE=Debug dotnet run --project Player).
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        // What Execute gives for a click or type whose object is not there yet: the line is tried again next frame.
        const int NotYet = -2;
        const int WaitFrames = 1200;
        // The object a hold line holds, let go once its frames have run.
        static GameObject s_held;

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

            // The game's own frame rate (Config.Awake sets Application.targetFrameRate = 30; no scene here holds Config).
            EngineLoop.frameDuration = 1f / 30f;
            ViewPrefabs.Register();
            Scenes.Register();
            BootScene.Load();
            reader.Start();

            int wait = 0;
            string waiting = null;
            int waited = 0;
            while (!EngineLoop.quitRequested)
            {
                EngineLoop.Run(1);
                if (wait > 0)
                {
                    wait--;
                    continue;
                }
                if (s_held != null)
                {
                    UICamera.SendPress(s_held, false);
                    s_held = null;
                }
                string command = waiting;
                if (command == null)
                {
                    if (!lines.TryTake(out command))
                    {
                        if (lines.IsCompleted)
                        {
                            break;
                        }
                        continue;
                    }
                    waited = 0;
                }
                wait = Execute(command, waited++ >= WaitFrames);
                waiting = wait == NotYet ? command : null;
                if (wait == NotYet)
                {
                    wait = 0;
                }
                else if (wait < 0)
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

        /// <summary>Runs one typed line; gives the frames to let pass before the next, -1 to quit, or NotYet while the
        /// object of a click or type is not there and the wait is not over.</summary>
        static int Execute(string command, bool waitIsOver)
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
                    Console.Write(Screen() + "\n");
                    return 0;
                case "click":
                    GameObject target = rest.Contains("#") ? FindNth(rest) : GameObject.Find(rest);
                    if (target == null && !waitIsOver)
                    {
                        return NotYet;
                    }
                    if (target != null)
                    {
                        UICamera.SendClick(target);
                    }
                    else
                    {
                        Console.WriteLine("no active object " + rest);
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
                    if (!waitIsOver)
                    {
                        return NotYet;
                    }
                    Console.WriteLine("no input at " + rest);
                    return 0;
                case "hold":
                    int split = rest.LastIndexOf(' ');
                    int held;
                    string holdPath = split > 0 ? rest.Substring(0, split) : rest;
                    GameObject touched = holdPath.Contains("#") ? FindNth(holdPath) : GameObject.Find(holdPath);
                    if (touched == null && !waitIsOver)
                    {
                        return NotYet;
                    }
                    if (touched == null || !int.TryParse(rest.Substring(split + 1), out held))
                    {
                        Console.WriteLine("no active object " + rest);
                        return 0;
                    }
                    UICamera.SendPress(touched, true);
                    s_held = touched;
                    return held;
                case "drag":
                    GameObject[] touch = Objects(rest, 3);
                    if (touch == null && !waitIsOver)
                    {
                        return NotYet;
                    }
                    if (touch != null)
                    {
                        UICamera.SendDrag(touch[0], touch[1].transform.position, touch[2].transform.position);
                    }
                    else
                    {
                        Console.WriteLine("no active objects " + rest);
                    }
                    return 0;
                default:
                    Console.WriteLine("commands: click <path> | type <path> <text> | hold <path> <n> | drag <path> <path> <path> | frames <n> | show | quit");
                    return 0;
            }
        }

        /// <summary>The n active objects whose paths the line holds one after another (paths hold spaces: each is the
        /// longest start of what is left that names one), or null.</summary>
        static GameObject[] Objects(string line, int n)
        {
            for (int end = line.Length; end > 0; end = line.LastIndexOf(' ', end - 1))
            {
                string path = line.Substring(0, end);
                GameObject go = path.Contains("#") ? FindNth(path) : GameObject.Find(path);
                string rest = line.Substring(end).Trim();
                GameObject[] others = go == null ? null : n == 1 ? (rest.Length == 0 ? new GameObject[0] : null) : Objects(rest, n - 1);
                if (others != null)
                {
                    var objects = new GameObject[n];
                    objects[0] = go;
                    others.CopyTo(objects, 1);
                    return objects;
                }
            }
            return null;
        }

        /// <summary>The object of a path whose parts may be "name#n": the n-th (from 1) active child of that name.</summary>
        static GameObject FindNth(string path)
        {
            string[] parts = path.Split('/');
            int first = Array.FindIndex(parts, p => p.Contains("#"));
            GameObject go = first == 0 ? null : GameObject.Find(string.Join("/", parts, 0, first));
            for (int i = first; i < parts.Length && go != null; i++)
            {
                string[] name = parts[i].Split('#');
                int n = name.Length > 1 ? int.Parse(name[1]) : 1;
                GameObject next = null;
                foreach (Transform child in go.transform)
                {
                    if (child.name == name[0] && child.gameObject.activeInHierarchy && --n == 0)
                    {
                        next = child.gameObject;
                        break;
                    }
                }
                go = next;
            }
            return go;
        }

        /// <summary>Every active object by its path, with the text of its label or input, and a sprite's fill below 1.</summary>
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
            UIBasicSprite sprite = t.GetComponent<UIBasicSprite>();
            if (sprite != null && sprite.fillAmount < 1f)
            {
                text.Append("  (fill ").Append(sprite.fillAmount.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)).Append(')');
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

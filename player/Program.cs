using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part. It points the game's folders at this machine, registers
/// the scenes, loads the first one and runs frames, fed by typed lines (or a piped file):
///   frames N | click PATH | type PATH TEXT | key NAME | touch X Y | drag X1 Y1 X2 Y2 | screen [PATH] |
///   wait SECONDS | pause SECONDS | quit
/// NAME#N in a path is the N-th active child of that name. An optional argument names the first scene
/// (default ui_platform; the level editor's ui_editor is opened directly, as in the Unity Editor);
/// the argument server-list logs in through the server list.
/// The game server is the one GAME_SERVER=host:port names (read by the game where it picks its address).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(AppContext.BaseDirectory, "PlayerData");
        Directory.CreateDirectory(data);
        Application.persistentDataPath = data;
        Application.temporaryCachePath = data;
        Resources.RootPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        Scenes.RegisterAll();
        // server-list: the scene's ConfigManager has its inspector switch bUseServerList on, so the login
        // asks the server list (and shows its maintenance notice) first.
        ConfigManager.Instance.bUseServerList = Array.IndexOf(args, "server-list") >= 0;
        string first = Array.Find(args, arg => arg != "server-list");
        Application.LoadLevel(first ?? "ui_platform");
        Frames(1);

        string line;
        while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Run(line.Trim(), Console.Out))
            {
                break;
            }
        }
        Quit();
        return 0;
    }

    /// <summary>
    /// Quits as the Unity player does (OnApplicationQuit), then runs frames until what that sent is answered.
    /// </summary>
    public static void Quit()
    {
        Application.Quit();
        for (int i = 0; i < 300 && (Busy() || (s_NetInstance.GetValue(null) != null && !NetMessageCenter.Instance.IsAllMsgReceived() && NetMessageCenter.Instance.IsOK())); i++)
        {
            WaitForReplies();
            PlayerLoop.RunFrame();
        }
    }

    /// <summary>
    /// Runs one input line; false on quit.
    /// </summary>
    public static bool Run(string line, TextWriter output)
    {
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return true;
        }
        string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "frames":
                Frames(int.Parse(words[1]));
                break;
            case "click":
                output.WriteLine(UICamera.Click(Find(words[1])) ? "clicked " + words[1] : "cannot click " + words[1]);
                Frames(8);
                break;
            case "type":
                // \n in the text is the Enter key, which submits.
                UICamera.Type(Find(words[1]), words.Length > 2 ? words[2].Replace("\\n", "\n") : string.Empty);
                Frames(1);
                break;
            case "key":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
                Input.SetKey(key, true);
                Frames(1);
                Input.SetKey(key, false);
                Frames(1);
                break;
            case "touch":
                Touch(Point(words, 1), Point(words, 1));
                break;
            case "drag":
                string[] all = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                Touch(Point(all, 1), Point(all, 3));
                break;
            case "screen":
                output.Write(Screen(words.Length > 1 ? Find(words[1]) : null));
                break;
            case "wait":
                Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "pause":
                PlayerLoop.SendPause(true);
                System.Threading.Thread.Sleep((int)(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) * 1000));
                PlayerLoop.SendPause(false);
                Frames(1);
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    /// <summary>
    /// Runs n frames; while the game waits on the network, a frame waits for its answer first.
    /// </summary>
    public static void Frames(int n)
    {
        for (int i = 0; i < n && !PlayerLoop.QuitRequested; i++)
        {
            WaitForReplies();
            PlayerLoop.RunFrame();
        }
    }

    /// <summary>
    /// Frames paced to real time for seconds: the game's timers read the machine clock.
    /// </summary>
    public static void Wait(float seconds)
    {
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 1; clock.Elapsed.TotalSeconds < seconds && !PlayerLoop.QuitRequested; i++)
        {
            Frames(1);
            int ahead = (int)(i * PlayerLoop.FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0)
            {
                System.Threading.Thread.Sleep(ahead);
            }
        }
    }

    /// <summary>
    /// Waits (up to 10 s) for the WWW requests and the game server's batch on their way.
    /// </summary>
    static void WaitForReplies()
    {
        for (int wait = 0; Busy() && wait < 2000; wait++)
        {
            System.Threading.Thread.Sleep(5);
        }
    }

    static readonly System.Reflection.FieldInfo s_NetInstance = typeof(NetMessageCenter).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
    static readonly System.Reflection.FieldInfo s_NetRequest = typeof(NetMessageCenter).GetField("_request", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

    /// <summary>
    /// A WWW request, or the game server's batch, sent and not yet answered.
    /// </summary>
    static bool Busy()
    {
        if (PlayerLoop.PendingRequests > 0)
        {
            return true;
        }
        object net = s_NetInstance.GetValue(null);
        System.Threading.Tasks.Task request = net != null ? (System.Threading.Tasks.Task)s_NetRequest.GetValue(net) : null;
        return request != null && !request.IsCompleted;
    }

    /// <summary>
    /// The object at path, as GameObject.Find finds it; NAME#N is the N-th active child named NAME.
    /// </summary>
    static GameObject Find(string path)
    {
        GameObject go = path.Contains("#") ? FindNth(path) : GameObject.Find(path);
        if (go == null)
        {
            Console.Error.WriteLine("no object " + path);
        }
        return go;
    }

    static GameObject FindNth(string path)
    {
        string[] parts = path.TrimStart('/').Split('/');
        string first;
        int nth = Nth(parts[0], out first);
        int seen = 0;
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
        {
            if (go.name != first || !go.activeInHierarchy || (path.StartsWith("/") && go.transform.parent != null))
            {
                continue;
            }
            if (nth > 0 && ++seen != nth)
            {
                continue;
            }
            Transform current = go.transform;
            for (int i = 1; i < parts.Length && current != null; i++)
            {
                current = Child(current, parts[i]);
            }
            if (current != null)
            {
                return current.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// The N-th active child of that name (the first without #N).
    /// </summary>
    static Transform Child(Transform parent, string part)
    {
        string name;
        int nth = Math.Max(1, Nth(part, out name));
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name && child.gameObject.activeInHierarchy && --nth == 0)
            {
                return child;
            }
        }
        return null;
    }

    /// <summary>
    /// Splits NAME#N into NAME and N; 0 without #N.
    /// </summary>
    static int Nth(string part, out string name)
    {
        int mark = part.LastIndexOf('#');
        int n;
        if (mark > 0 && int.TryParse(part.Substring(mark + 1), out n))
        {
            name = part.Substring(0, mark);
            return n;
        }
        name = part;
        return 0;
    }

    static Vector3 Point(string[] words, int index)
    {
        string[] xy = index < words.Length ? words[index].Split(' ') : new string[0];
        float x = float.Parse(xy.Length > 1 ? xy[0] : words[index]);
        float y = float.Parse(xy.Length > 1 ? xy[1] : words[index + 1]);
        return new Vector3(x, y, 0);
    }

    /// <summary>
    /// A press at from, a move to to over a few frames, and the release there.
    /// </summary>
    static void Touch(Vector3 from, Vector3 to)
    {
        Input.SetMousePosition(from);
        Input.SetMouseButton(0, true);
        Frames(1);
        for (int step = 1; step <= 5; step++)
        {
            Input.SetMousePosition(Vector3.Lerp(from, to, step / 5f));
            Frames(1);
        }
        Input.SetMouseButton(0, false);
        Frames(2);
    }

    /// <summary>
    /// The stand-in renderer: the active objects under root (or every active root), one a line,
    /// with the text of their labels.
    /// </summary>
    public static string Screen(GameObject root)
    {
        StringBuilder text = new StringBuilder();
        if (root != null)
        {
            Print(root.transform, 0, text);
        }
        else
        {
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
            {
                if (go.transform.parent == null && go.activeInHierarchy)
                {
                    Print(go.transform, 0, text);
                }
            }
        }
        return text.ToString();
    }

    static void Print(Transform t, int depth, StringBuilder text)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        text.Append(' ', depth * 2).Append(t.name);
        // The second and later active children of one name are NAME#N, as paths take them.
        int nth = 1;
        for (int i = 0; t.parent != null && t.parent.GetChild(i) != t; i++)
        {
            if (t.parent.GetChild(i).name == t.name && t.parent.GetChild(i).gameObject.activeInHierarchy)
            {
                nth++;
            }
        }
        if (nth > 1)
        {
            text.Append('#').Append(nth);
        }
        // GetComponents, not GetComponent: asking a blank prefab for a label would grow one.
        foreach (UILabel label in t.GetComponents<UILabel>())
        {
            if (!string.IsNullOrEmpty(label.text))
            {
                text.Append(" \"").Append(label.text).Append('"');
            }
        }
        text.AppendLine();
        for (int i = 0; i < t.childCount; i++)
        {
            Print(t.GetChild(i), depth + 1, text);
        }
    }
}

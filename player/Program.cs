using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part. It points the game's folders at this machine, registers
/// the scenes, loads the first one and runs frames, fed by typed lines (or a piped file):
///   frames N | click PATH | type PATH TEXT | key NAME | touch X Y | drag X1 Y1 X2 Y2 | screen [PATH] | quit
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
        Application.LoadLevel("ui_platform");
        Frames(1);

        string line;
        while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Run(line.Trim(), Console.Out))
            {
                break;
            }
        }
        return 0;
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
                UICamera.Type(Find(words[1]), words.Length > 2 ? words[2] : string.Empty);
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
            for (int wait = 0; PlayerLoop.PendingRequests > 0 && wait < 200; wait++)
            {
                System.Threading.Thread.Sleep(5);
            }
            PlayerLoop.RunFrame();
        }
    }

    static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go == null)
        {
            Console.Error.WriteLine("no object " + path);
        }
        return go;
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

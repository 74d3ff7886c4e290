// Stands in for the Unity engine: Application as a desktop player; scenes load through PlayerLoop's builders.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
    }

    public sealed class Application
    {
        internal static string s_LoadedLevelName = string.Empty;
        static string s_PersistentDataPath;
        static string s_TemporaryCachePath;
        static string s_DataPath;

        public static string loadedLevelName { get { return s_LoadedLevelName; } }
        public static bool isLoadingLevel { get { return PlayerLoop.IsLoading; } }
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static int targetFrameRate { get; set; } = -1;

        // Folders the player may set; by default under the binaries' folder.
        public static string persistentDataPath
        {
            get { return Folder(ref s_PersistentDataPath, "PersistentData"); }
            // Unity offers no setter for this path.
            set { s_PersistentDataPath = value; }
        }

        public static string temporaryCachePath
        {
            get { return Folder(ref s_TemporaryCachePath, "Cache"); }
            set { s_TemporaryCachePath = value; }
        }

        // As in the Unity Editor, the folder that holds Resources/.
        public static string dataPath
        {
            get { return s_DataPath ?? Path.GetDirectoryName(Resources.RootPath); }
            set { s_DataPath = value; }
        }

        static string Folder(ref string path, string name)
        {
            if (path == null) path = Path.Combine(AppContext.BaseDirectory, name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static void LoadLevel(string name) { PlayerLoop.RequestLevel(name); }

        public static AsyncOperation LoadLevelAsync(string levelName) { return PlayerLoop.RequestLevel(levelName); }

        /// <summary>
        /// Prints the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

        public static void Quit()
        {
            // Sets a flag and sends OnApplicationQuit once rather than ending the player as Unity
            // does.
            if (PlayerLoop.QuitRequested) return;
            PlayerLoop.QuitRequested = true;
            Scene.SendToAll("OnApplicationQuit", null);
        }
    }

    public sealed class Screen
    {
        /// <summary>
        /// Fixed here, where Unity reports the real screen size.
        /// </summary>
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
    }

    public sealed class SystemInfo
    {
        public static int systemMemorySize { get { return 2048; } }
    }
}

// Stands in for the Unity engine's player loop. Stand-in only: the player program calls RunFrame once a frame,
// registers a builder for each scene and what the real prefabs hold, reads QuitRequested, and sends the pause.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        // Simulated time that one frame moves.
        public const float FrameTime = 1f / 30f;

        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<Type, Action<MonoBehaviour>> s_Prefabs = new Dictionary<Type, Action<MonoBehaviour>>();
        static string s_PendingLevel;
        static AsyncOperation s_PendingOperation;

        // Set by Application.Quit: the player ends the run.
        public static bool QuitRequested { get; internal set; }

        // Every exception that the engine caught from the game's calls (Unity logs them and goes on).
        public static readonly List<Exception> Errors = new List<Exception>();

        // How many WWW requests are still on their way (the player may wait for them between frames).
        public static int PendingRequests { get { return WWW.Pending; } }

        public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

        // What the real prefab holds for a script that a blank placeholder grows, and that the placeholder can't
        // guess (a list's row template, a frame of its own, an array's entries): shape runs when a placeholder gets
        // the script (or a script derived from it, the nearest registered type winning), before its fields are
        // filled and before Awake.
        public static void RegisterPrefab(Type script, Action<MonoBehaviour> shape) { s_Prefabs[script] = shape; }

        internal static void ShapePrefab(MonoBehaviour mb)
        {
            for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                Action<MonoBehaviour> shape;
                if (s_Prefabs.TryGetValue(t, out shape))
                {
                    shape(mb);
                    return;
                }
            }
        }

        // The phone sends the game to the background (true) and brings it back (false).
        public static void SendPause(bool paused) { Scene.SendToAll("OnApplicationPause", paused); }

        // Stand-in only: no object, coroutine or pending scene is left, as at a new start of the player.
        public static void Reset()
        {
            Scene.Clear();
            s_PendingLevel = null;
            s_PendingOperation = null;
            QuitRequested = false;
            Errors.Clear();
        }

        public static void RunFrame()
        {
            Time.Advance();
            Scene.StartAndUpdate();
            Scheduler.RunInvokes();
            Scheduler.Resume(false);
            Scene.LateUpdate();
            Scheduler.Resume(true);
            Scene.EndOfFrame();
            if (s_PendingLevel != null) LoadPending();
            Input.EndFrame();
        }

        internal static bool IsLoading { get { return s_PendingLevel != null; } }

        internal static AsyncOperation RequestLevel(string name)
        {
            s_PendingLevel = name;
            s_PendingOperation = new AsyncOperation();
            return s_PendingOperation;
        }

        static void LoadPending()
        {
            string name = s_PendingLevel;
            AsyncOperation operation = s_PendingOperation;
            s_PendingLevel = null;
            s_PendingOperation = null;
            Action build;
            s_Scenes.TryGetValue(name, out build);
            Application.s_LoadedLevelName = name;
            Scene.LoadScene(name, build);
            operation.m_IsDone = true;
            Scene.EndOfFrame();
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }
    }
}

// Stands in for the Unity engine: Resources reads text and bytes files from a folder beside the binaries;
// anything else (art, prefabs) is a blank placeholder of the asked type.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class Resources
    {
        static readonly string[] s_TextExtensions = { ".txt", ".bytes", ".json" };
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        // Stand-in only: the folder that holds the game's resources.
        public static string RootPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.FullName;
            Object found;
            if (s_Loaded.TryGetValue(key, out found) && found != null) return found;
            // A path with no file still yields an object here when the asked type allows a
            // placeholder, unlike Unity, where a missing resource gives null.
            found = LoadFile(path, systemTypeInstance) ?? Placeholder(path, systemTypeInstance);
            s_Loaded[key] = found;
            return found;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> list = new List<Object>();
            string folder = Path.Combine(RootPath, path);
            if (Directory.Exists(folder) && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string file in Directory.GetFiles(folder))
                {
                    if (Array.IndexOf(s_TextExtensions, Path.GetExtension(file)) < 0) continue;
                    string name = Path.GetFileNameWithoutExtension(file);
                    list.Add(Load(path.TrimEnd('/') + "/" + name, typeof(TextAsset)));
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Nothing is released here, unlike Unity, which frees the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        /// <summary>
        /// The operation is done before it is returned, unlike Unity, where unloading completes
        /// over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation operation = new AsyncOperation();
            operation.m_IsDone = true;
            return operation;
        }

        static Object LoadFile(string path, Type type)
        {
            if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
            foreach (string extension in s_TextExtensions)
            {
                string file = Path.Combine(RootPath, path + extension);
                if (File.Exists(file))
                {
                    TextAsset asset = new TextAsset(File.ReadAllBytes(file));
                    asset.name = Path.GetFileName(path);
                    return asset;
                }
            }
            return null;
        }

        static Object Placeholder(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (type == typeof(TextAsset)) return null;
            if (type == typeof(Object) || type == typeof(GameObject)) return new GameObject(name, false, true);
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract || type.IsInterface) return null;
                return new GameObject(name, false, true).AddComponent(type);
            }
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            Object placeholder = (Object)Activator.CreateInstance(type);
            placeholder.name = name;
            return placeholder;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset() { m_Bytes = new byte[0]; }

        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

        public byte[] bytes { get { return m_Bytes; } }

        public string text
        {
            get
            {
                int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return System.Text.Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
            }
        }

        public override string ToString() { return text; }
    }
}

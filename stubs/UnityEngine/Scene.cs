// Stands in for the Unity engine: the running scene behind GameObject and MonoBehaviour (life calls, messages,
// Instantiate, Destroy, search, placeholders that grow, scene loading).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        const BindingFlags DeclaredInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        // How deep under a placeholder's root its serialized fields are still filled.
        const int PlaceholderDepth = 4;

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly HashSet<GameObject> s_Kept = new HashSet<GameObject>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> s_TimedDestroys = new List<KeyValuePair<float, Object>>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> s_Methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        // While a scene builder runs, life calls wait until the whole scene is made.
        static bool s_Building;

        internal static void Register(GameObject go)
        {
            if (go.m_Live) s_Objects.Add(go);
        }

        // The live objects themselves, for searches that run no game code while they walk them.
        internal static List<GameObject> Objects { get { return s_Objects; } }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed) yield return go;
            }
        }

        internal static T[] Cast<T>(Component[] components)
        {
            T[] result = new T[components.Length];
            for (int i = 0; i < components.Length; i++) result[i] = (T)(object)components[i];
            return result;
        }

        internal static Type FindType(string name)
        {
            Type found;
            if (s_Types.TryGetValue(name, out found)) return found;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
                }
                if (found != null) break;
            }
            s_Types[name] = found;
            return found;
        }

        // ---- components and life ----

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            if (type == typeof(Transform)) return go.m_Transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (go.m_Placeholder)
                {
                    PlayerLoop.ShapePrefab(mb);
                    FillPlaceholderFields(mb);
                }
                if (go.m_Live)
                {
                    s_Behaviours.Add(mb);
                    if (go.activeInHierarchy) Activate(mb);
                }
            }
            return c;
        }

        static void Activate(MonoBehaviour mb)
        {
            if (s_Building || mb.m_Destroyed) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                CallMagic(mb, "Awake");
            }
            if (mb.enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_OnEnableCalled = true;
                CallMagic(mb, "OnEnable");
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            if (!mb.m_OnEnableCalled) return;
            mb.m_OnEnableCalled = false;
            CallMagic(mb, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.m_Destroyed || ReferenceEquals(mb.m_GameObject, null) || !mb.m_GameObject.m_Live || !mb.m_GameObject.activeInHierarchy) return;
            if (b.enabled) Activate(mb);
            else Deactivate(mb);
        }

        internal static void ChangeActive(GameObject go, Action change)
        {
            List<Transform> nodes = new List<Transform>(go.m_Transform.SelfAndDescendants());
            bool[] before = new bool[nodes.Count];
            for (int i = 0; i < nodes.Count; i++) before[i] = nodes[i].m_GameObject.activeInHierarchy;
            change();
            if (!go.m_Live) return;
            for (int i = 0; i < nodes.Count; i++)
            {
                GameObject node = nodes[i].m_GameObject;
                bool after = node.activeInHierarchy;
                if (after == before[i] || node.m_Destroyed) continue;
                foreach (Component c in node.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.m_Destroyed) continue;
                    if (after) Activate(mb);
                    else
                    {
                        Deactivate(mb);
                        Scheduler.StopAll(mb);
                    }
                }
            }
        }

        internal static void StartAndUpdate()
        {
            MonoBehaviour[] behaviours = s_Behaviours.ToArray();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (Runs(mb) && !mb.m_Started)
                {
                    mb.m_Started = true;
                    CallMagic(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                if (Runs(mb) && mb.m_Started) CallMagic(mb, "Update");
            }
        }

        internal static void LateUpdate()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (Runs(mb) && mb.m_Started) CallMagic(mb, "LateUpdate");
            }
        }

        internal static void SendToAll(string methodName, object value)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed && mb.m_Awoken) Call(mb, methodName, value, true);
            }
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.m_Awoken && mb.enabled && mb.m_GameObject.activeInHierarchy;
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo[] found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(DeclaredInstance))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
                }
            }
            found = list.ToArray();
            s_Methods[key] = found;
            return found;
        }

        static void CallMagic(MonoBehaviour mb, string name)
        {
            foreach (MethodInfo m in Methods(mb.GetType(), name))
            {
                if (m.GetParameters().Length == 0)
                {
                    Invoke(mb, m, null);
                    return;
                }
            }
        }

        // Calls a method by name as SendMessage does: with the value when it takes one argument; a returned
        // IEnumerator runs as a coroutine unless the caller wants it back.
        internal static object Call(MonoBehaviour mb, string name, object value, bool returnRoutine)
        {
            MethodInfo[] methods = Methods(mb.GetType(), name);
            if (methods.Length == 0) return null;
            MethodInfo method = methods[0];
            foreach (MethodInfo m in methods)
            {
                if (m.GetParameters().Length == (value != null ? 1 : 0)) { method = m; break; }
            }
            object[] args = null;
            if (method.GetParameters().Length == 1)
            {
                Type p = method.GetParameters()[0].ParameterType;
                args = new object[] { value ?? (p.IsValueType ? Activator.CreateInstance(p) : null) };
            }
            return Invoke(mb, method, args, returnRoutine);
        }

        static object Invoke(MonoBehaviour mb, MethodInfo method, object[] args, bool returnRoutine = false)
        {
            object result;
            try
            {
                result = method.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                PlayerLoop.Report(e.InnerException ?? e);
                return null;
            }
            catch (ArgumentException e)
            {
                PlayerLoop.Report(e);
                return null;
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null && !returnRoutine)
            {
                mb.StartCoroutine(routine);
                return null;
            }
            return result;
        }

        internal static bool Send(GameObject go, string methodName, object value)
        {
            if (go.m_Destroyed || !go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed || Methods(mb.GetType(), methodName).Length == 0) continue;
                received = true;
                Call(mb, methodName, value, false);
            }
            return received;
        }

        // ---- placeholders ----

        internal static bool CanGrow(GameObject go, Type type)
        {
            return go.m_Placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
                && type != typeof(Transform) && !type.ContainsGenericParameters;
        }

        internal static GameObject MakePlaceholderChild(Transform parent, string name)
        {
            GameObject child = new GameObject(name, parent.m_GameObject.m_Live, true);
            child.layer = parent.m_GameObject.layer;
            child.m_Transform.SetParent(parent, false);
            return child;
        }

        /// <summary>
        /// Unity leaves an unassigned serialized reference null, but here a placeholder's empty
        /// GameObject, Transform or concrete component field is set from Transform.Find with the
        /// field's name, up to PlaceholderDepth levels below the placeholder root.
        /// </summary>
        static void FillPlaceholderFields(MonoBehaviour mb)
        {
            int depth = 0;
            for (Transform t = mb.m_GameObject.m_Transform; t.m_Parent != null && t.m_Parent.m_GameObject.m_Placeholder; t = t.m_Parent) depth++;
            if (depth >= PlaceholderDepth) return;
            for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(DeclaredInstance))
                {
                    Type ft = f.FieldType;
                    // A serialized array of the prefab is never null in Unity: it stays empty.
                    if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()) && IsSerialized(f, false) && f.GetValue(mb) == null)
                    {
                        f.SetValue(mb, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    if (!typeof(Object).IsAssignableFrom(ft) || !IsSerialized(f, false) || (Object)f.GetValue(mb) != null) continue;
                    if (ft == typeof(GameObject)) f.SetValue(mb, mb.m_GameObject.m_Transform.Find(f.Name).m_GameObject);
                    else if (ft == typeof(Transform)) f.SetValue(mb, mb.m_GameObject.m_Transform.Find(f.Name));
                    else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !ft.IsInterface && !ft.ContainsGenericParameters)
                    {
                        f.SetValue(mb, mb.m_GameObject.m_Transform.Find(f.Name).m_GameObject.GetComponent(ft));
                    }
                }
            }
        }

        static bool IsSerialized(FieldInfo f, bool engineType)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The thing you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (source == null && original is Component) source = ((Component)original).m_GameObject;
            if (source == null)
            {
                Object copy = original is Material ? new Material((Material)original) : original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> made = new List<GameObject>();
            GameObject root = CloneTree(source.m_Transform, null, map, made);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            if (position.HasValue) root.m_Transform.position = position.Value;
            if (rotation.HasValue) root.m_Transform.rotation = rotation.Value;
            foreach (GameObject go in made)
            {
                go.m_Live = true;
                s_Objects.Add(go);
                foreach (Component c in go.m_Components)
                {
                    if (c is MonoBehaviour) s_Behaviours.Add((MonoBehaviour)c);
                }
            }
            foreach (GameObject go in made)
            {
                if (!go.activeInHierarchy || go.m_Destroyed) continue;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c is MonoBehaviour) Activate((MonoBehaviour)c);
                }
            }
            return map[original];
        }

        static GameObject CloneTree(Transform source, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
        {
            GameObject src = source.m_GameObject;
            GameObject go = new GameObject(src.name, false, src.m_Placeholder);
            go.layer = src.layer;
            go.tag = src.tag;
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            map[source] = go.m_Transform;
            made.Add(go);
            if (parent != null)
            {
                go.m_Transform.m_Parent = parent;
                parent.m_Children.Add(go.m_Transform);
            }
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.m_Children)
            {
                if (!child.m_Destroyed) CloneTree(child, go.m_Transform, map, made);
            }
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(DeclaredInstance))
                {
                    if (IsSerialized(f, engineType)) f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                if (array.Rank == 1)
                {
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Any other reference, such as an instance of a plain serializable class, is shared by
            // the original and the clone here, unlike Unity, which copies such values into the
            // clone.
            return value;
        }

        // ---- Destroy ----

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t > 0f) s_TimedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            else if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<Transform> nodes = new List<Transform>(go.m_Transform.SelfAndDescendants());
                foreach (Transform node in nodes)
                {
                    foreach (Component c in node.m_GameObject.m_Components.ToArray()) DestroyComponent(c);
                }
                foreach (Transform node in nodes)
                {
                    node.m_Destroyed = true;
                    node.m_GameObject.m_Destroyed = true;
                    s_Objects.Remove(node.m_GameObject);
                    s_Kept.Remove(node.m_GameObject);
                }
                Transform parent = go.m_Transform.m_Parent;
                if (parent != null) parent.m_Children.Remove(go.m_Transform);
                return;
            }
            Component component = obj as Component;
            if (component is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            if (component != null)
            {
                DestroyComponent(component);
                component.m_GameObject.m_Components.Remove(component);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Deactivate(mb);
                Scheduler.StopAll(mb);
                Scheduler.CancelInvoke(mb, null);
                if (mb.m_Awoken) CallMagic(mb, "OnDestroy");
                s_Behaviours.Remove(mb);
            }
            if (!(c is Transform)) c.m_Destroyed = true;
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).m_GameObject;
            // A child object keeps its whole root here, unlike Unity, which accepts only root
            // objects and warns for others.
            if (go != null) s_Kept.Add(go.m_Transform.root.m_GameObject);
        }

        internal static void EndOfFrame()
        {
            for (int i = s_TimedDestroys.Count - 1; i >= 0; i--)
            {
                if (s_TimedDestroys[i].Key <= Time.time)
                {
                    s_DestroyQueue.Add(s_TimedDestroys[i].Value);
                    s_TimedDestroys.RemoveAt(i);
                }
            }
            while (s_DestroyQueue.Count > 0)
            {
                Object[] queue = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object obj in queue) DestroyNow(obj);
            }
        }

        // Stand-in only: ends every object, kept ones too, as a new run of the player starts with none.
        internal static void Clear()
        {
            foreach (GameObject go in LiveObjects())
            {
                if (go.m_Transform.m_Parent == null) DestroyNow(go);
            }
            s_DestroyQueue.Clear();
            s_TimedDestroys.Clear();
        }

        // ---- scenes ----

        internal static void LoadScene(string name, Action build)
        {
            // The old roots are destroyed and the new scene is built within this call, unlike
            // Unity, where LoadScene finishes in the next frame.
            foreach (GameObject go in LiveObjects())
            {
                if (go.m_Transform.m_Parent == null && !s_Kept.Contains(go)) DestroyNow(go);
            }
            int first = s_Objects.Count;
            s_Building = true;
            try
            {
                if (build != null) build();
                else Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
            }
            catch (Exception e)
            {
                PlayerLoop.Report(e);
            }
            finally
            {
                s_Building = false;
            }
            GameObject[] built = s_Objects.GetRange(first, s_Objects.Count - first).ToArray();
            foreach (GameObject go in built)
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c is MonoBehaviour) Activate((MonoBehaviour)c);
                }
            }
        }

        // ---- search ----

        internal static GameObject FindGameObject(string name)
        {
            if (name == null) return null;
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
            foreach (GameObject go in LiveObjects())
            {
                if (go.name != parts[0] || !go.activeInHierarchy || (fromRoot && go.m_Transform.m_Parent != null)) continue;
                if (parts.Length == 1) return go;
                GameObject found = FindStrict(go.m_Transform, parts[1]);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindStrict(Transform from, string path)
        {
            Transform current = from;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_Children)
                {
                    if (!child.m_Destroyed && child.m_GameObject.name == part) { next = child; break; }
                }
                if (next == null) return null;
                current = next;
            }
            return current.m_GameObject.activeInHierarchy ? current.m_GameObject : null;
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool activeOnly)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (activeOnly && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
                }
            }
        }
    }
}

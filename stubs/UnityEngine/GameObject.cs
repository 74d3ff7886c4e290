// Stands in for the Unity engine: GameObject with its components, activity, messages and search.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal bool m_ActiveSelf = true;
        // Live objects are in the running scene; assets (Resources) and their parts are not.
        [NonSerialized] internal bool m_Live;
        // Placeholders (blank prefabs from Resources, and their copies) grow what the code asks of them.
        [NonSerialized] internal bool m_Placeholder;
        string m_Tag = "Untagged";
        int m_Layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true, false) { }

        internal GameObject(string name, bool live, bool placeholder)
        {
            this.name = name;
            m_Live = live;
            m_Placeholder = placeholder;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Scene.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_Transform; } }

        /// <summary>
        /// Accepts any int, where Unity allows only layers 0 to 31.
        /// </summary>
        public int layer { get { return m_Layer; } set { m_Layer = value; } }
        /// <summary>
        /// Any string is taken as a tag, where Unity rejects tags not defined in the project.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = m_Transform.m_Parent;
                return m_ActiveSelf && (parent == null || parent.m_GameObject.activeInHierarchy);
            }
        }

        // Unity 3 name: reads whether the object is active in the hierarchy, sets like SetActive.
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            Scene.ChangeActive(this, delegate { m_ActiveSelf = value; });
        }

        public void SetActiveRecursively(bool state)
        {
            Scene.ChangeActive(this, delegate
            {
                foreach (Transform t in m_Transform.SelfAndDescendants()) t.m_GameObject.m_ActiveSelf = state;
            });
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType) { return Scene.AddComponent(this, componentType); }

        public Component AddComponent(string className)
        {
            Type t = Scene.FindType(className);
            return t != null ? AddComponent(t) : null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            }
            // Where Unity returns null for a missing component, this may add one when
            // Scene.CanGrow allows it.
            if (Scene.CanGrow(this, type)) return AddComponent(type);
            // A prefab carries its script: an abstract base asked of a blank prefab is the class named after it.
            Type named = m_Placeholder && type.IsAbstract ? Scene.FindType(name.Replace("(Clone)", string.Empty)) : null;
            return named != null && type.IsAssignableFrom(named) && Scene.CanGrow(this, named) ? AddComponent(named) : null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            }
            // On a placeholder, a missing component named here is looked up as a type and may then
            // be added, where Unity returns null.
            Type t = m_Placeholder ? Scene.FindType(type) : null;
            return t != null ? GetComponent(t) : null;
        }

        public T[] GetComponents<T>() { return Scene.Cast<T>(GetComponents(typeof(T))); }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

        public Component GetComponentInChildren(Type type)
        {
            foreach (Transform t in m_Transform.SelfAndDescendants())
            {
                if (!t.m_GameObject.activeInHierarchy) continue;
                foreach (Component c in t.m_GameObject.m_Components)
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
                }
            }
            // May also add the component when none is found, where Unity returns null.
            return Scene.CanGrow(this, type) ? AddComponent(type) : null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Scene.Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            foreach (Transform t in m_Transform.SelfAndDescendants())
            {
                if (!includeInactive && !t.m_GameObject.activeInHierarchy) continue;
                foreach (Component c in t.m_GameObject.m_Components)
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
                }
            }
            return list.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Scene.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = false;
            foreach (Transform t in m_Transform.SelfAndDescendants())
            {
                if (t.m_GameObject.activeInHierarchy) received |= Scene.Send(t.m_GameObject, methodName, parameter);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name) { return Scene.FindGameObject(name); }
    }
}

// Stands in for the Unity engine: UnityEngine.Object (names, Instantiate, Destroy, Find, "destroyed equals null").
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Treats a destroyed object as null in ==, != and bool, and passes creation, destruction and
    /// lookup to Scene.
    /// </summary>
    public class Object
    {
        string m_Name;

        // Destroyed objects compare equal to null, as in Unity.
        [NonSerialized] internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name ?? string.Empty; }
            set { m_Name = value; }
        }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        /// <summary>
        /// Unity's IDs are unique among live objects; a runtime hash code can repeat, so two
        /// objects may share an ID here.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return (other == null || other is Object) && this == (Object)other; }
        public override int GetHashCode() { return GetInstanceID(); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x);
            bool yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public static Object Instantiate(Object original)
        {
            return Scene.Clone(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Scene.Clone(original, position, rotation);
        }

        public static void Destroy(Object obj) { Scene.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Scene.Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Scene.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target) { Scene.DontDestroyOnLoad(target); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Scene.FindObjects(type, true)) return o;
            return null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return new List<Object>(Scene.FindObjects(type, true)).ToArray();
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }
}

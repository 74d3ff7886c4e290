// Stands in for the Unity engine: Gizmos and GUILayout (debug drawing and debug screens); nothing is drawn.
namespace UnityEngine
{
    public sealed class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    public sealed class GUILayout
    {
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void Label(string text, params GUILayoutOption[] options) { }
        /// <summary>
        /// Always false, and TextField returns the text unchanged, where Unity reports clicks and
        /// typed edits.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static string TextField(string text, params GUILayoutOption[] options) { return text; }
    }
}

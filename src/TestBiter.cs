/*
 * Unity component that, in OnGUI each frame, draws three labelled and editable text fields (KEY,
 * Input and Output) in a vertical layout.
 */
using UnityEngine;

public class TestBiter : MonoBehaviour
{

    private string Key = "the key";
    private string Input = "plain text";
    private string Output = "Cqti5CHjBd+sZ5X+Ki4KPQ==";

    /// <summary>
    /// Typing only replaces the stored strings; nothing here links the three values to each other.
    /// </summary>
    private void OnGUI()
    {
        GUILayout.BeginVertical();

        GUILayout.BeginHorizontal();
        GUILayout.Label("KEY:");
        Key = GUILayout.TextField(Key);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Label("Input:");
        Input = GUILayout.TextField(Input);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Label("Output:");
        Output = GUILayout.TextField(Output);
        GUILayout.EndHorizontal();

        GUILayout.EndVertical();
    }
}

// Stands in for NGUI 2.x's UILabel: a widget showing text. It keeps its text; with no font,
// its size is worked out from the text: one unit a line high, half a unit a character wide.

using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
    }

    [SerializeField]
    private string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public override Vector2 relativeSize
    {
        get
        {
            string[] lines = mText.Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                longest = Mathf.Max(longest, line.Length);
            }
            return new Vector2(Mathf.Max(1, longest) * 0.5f, lines.Length);
        }
    }
}

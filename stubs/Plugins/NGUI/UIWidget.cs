// Stands in for NGUI 2.x's UIWidget, the base of every drawn element (sprites, labels, textures).
// Nothing is drawn here: a widget keeps its colour, alpha and depth, and reports its size in local
// units (relativeSize, scaled by its transform) so that bounds, colliders and layouts can be worked out.

using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField]
    private Color mColor = Color.white;
    [SerializeField]
    private int mDepth = 0;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>
    /// Size before the transform's scale; a sprite is one unit square and its scale gives its size.
    /// </summary>
    public virtual Vector2 relativeSize
    {
        get { return Vector2.one; }
    }

    public virtual void MakePixelPerfect()
    {
        Transform t = transform;
        Vector3 pos = t.localPosition;
        pos.x = Mathf.RoundToInt(pos.x);
        pos.y = Mathf.RoundToInt(pos.y);
        pos.z = Mathf.RoundToInt(pos.z);
        t.localPosition = pos;
    }
}

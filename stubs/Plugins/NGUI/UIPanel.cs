// Stands in for NGUI 2.x's UIPanel: the parent that draws and clips its widgets. Nothing is drawn here;
// the panel keeps its clipping, clip rectangle (centre x, y, width, height in local units), softness and
// alpha, and tells how far content must move to sit within the clip rectangle.

using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField]
    private UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    [SerializeField]
    private Vector4 mClipRange = Vector4.zero;
    [SerializeField]
    private Vector2 mClipSoftness = new Vector2(40f, 40f);
    [SerializeField]
    private float mAlpha = 1f;

    public UIDrawCall.Clipping clipping
    {
        get { return mClipping; }
        set { mClipping = value; }
    }

    public Vector4 clipRange
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public Vector2 clipSoftness
    {
        get { return mClipSoftness; }
        set { mClipSoftness = value; }
    }

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    /// <summary>
    /// The offset that brings content spanning min..max (panel space) within the clip rectangle, less
    /// the softness when soft clipping.
    /// </summary>
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        float halfW = mClipRange.z * 0.5f;
        float halfH = mClipRange.w * 0.5f;

        Vector2 minArea = new Vector2(mClipRange.x - halfW, mClipRange.y - halfH);
        Vector2 maxArea = new Vector2(mClipRange.x + halfW, mClipRange.y + halfH);

        if (mClipping == UIDrawCall.Clipping.SoftClip)
        {
            minArea += mClipSoftness;
            maxArea -= mClipSoftness;
        }

        Vector2 offset = NGUIMath.ConstrainRect(min, max, minArea, maxArea);
        return new Vector3(offset.x, offset.y, 0f);
    }
}

// Stands in for NGUI 2.x's NGUIMath: the bounds of the widgets under a transform, plus the spring and
// rectangle helpers that the draggable panel and springs use.

using UnityEngine;

public static class NGUIMath
{
    /// <summary>
    /// Bounds of every active widget under t, in t's local space.
    /// </summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform t)
    {
        return CalculateRelativeWidgetBounds(t, t);
    }

    /// <summary>
    /// Bounds of every active widget under child, in root's local space; empty bounds at the origin
    /// when there is none.
    /// </summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
    {
        UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0)
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }

        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);

        foreach (UIWidget w in widgets)
        {
            Vector2 size = w.relativeSize;
            Transform wt = w.transform;
            for (int i = 0; i < 4; ++i)
            {
                // Widgets are centred on their transform: the corners are half a size either way.
                Vector3 corner = new Vector3((i % 2 == 0 ? -0.5f : 0.5f) * size.x, (i < 2 ? -0.5f : 0.5f) * size.y, 0f);
                Vector3 v = root.InverseTransformPoint(wt.TransformPoint(corner));
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
        }

        Bounds b = new Bounds(min, Vector3.zero);
        b.Encapsulate(max);
        return b;
    }

    /// <summary>
    /// Moves from toward to as a spring of the given strength would over deltaTime seconds, the
    /// same however the time is split into frames.
    /// </summary>
    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        if (deltaTime > 1f)
        {
            deltaTime = 1f;
        }
        // Each millisecond closes strength/1000 of the remaining distance.
        float keep = Mathf.Pow(Mathf.Clamp01(1f - 0.001f * strength), Mathf.RoundToInt(deltaTime * 1000f));
        return to + (from - to) * keep;
    }

    /// <summary>
    /// The offset that brings the rectangle min..max within area min..max; a rectangle larger than
    /// the area is moved so that it covers the area instead.
    /// </summary>
    public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
    {
        return new Vector2(ConstrainAxis(minRect.x, maxRect.x, minArea.x, maxArea.x),
                           ConstrainAxis(minRect.y, maxRect.y, minArea.y, maxArea.y));
    }

    private static float ConstrainAxis(float min, float max, float minArea, float maxArea)
    {
        bool larger = (max - min) > (maxArea - minArea);
        if (larger ? min > minArea : min < minArea)
        {
            return minArea - min;
        }
        if (larger ? max < maxArea : max > maxArea)
        {
            return maxArea - max;
        }
        return 0f;
    }
}

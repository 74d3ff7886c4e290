// Stands in for NGUI 2.x's UITable: places its active children in rows of `columns` (0: one row),
// each cell as wide as the widest child of its column and as tall as the tallest of its row, measured
// from the children's widget bounds, going down (or up) from the table's origin. It does so on Start,
// on Reposition(), and in the LateUpdate after repositionNow.

using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public enum Direction
    {
        Down,
        Up,
    }

    public int columns = 0;
    public Direction direction = Direction.Down;
    public Vector2 padding = Vector2.zero;
    public bool sorted = false;
    public bool hideInactive = true;
    public bool repositionNow = false;

    private bool mStarted = false;

    private void Start()
    {
        mStarted = true;
        Reposition();
    }

    private void LateUpdate()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        if (!mStarted)
        {
            repositionNow = true;
            return;
        }

        Transform myTrans = transform;
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (t != null && (!hideInactive || NGUITools.GetActive(t.gameObject)))
            {
                children.Add(t);
            }
        }
        if (sorted)
        {
            children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        }
        if (children.Count == 0)
        {
            return;
        }

        int cols = columns > 0 ? columns : children.Count;
        int rows = (children.Count + cols - 1) / cols;
        Vector3[] mins = new Vector3[children.Count];
        Vector3[] maxs = new Vector3[children.Count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[rows];

        for (int i = 0; i < children.Count; ++i)
        {
            // Each child's bounds in its own space, scaled to the table's.
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(children[i]);
            Vector3 scale = children[i].localScale;
            Vector3 a = Vector3.Scale(b.min, scale);
            Vector3 c = Vector3.Scale(b.max, scale);
            mins[i] = Vector3.Min(a, c);
            maxs[i] = Vector3.Max(a, c);
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], maxs[i].x - mins[i].x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], maxs[i].y - mins[i].y);
        }

        float yOffset = 0f;
        for (int row = 0; row < rows; ++row)
        {
            float xOffset = 0f;
            for (int col = 0; col < cols; ++col)
            {
                int i = row * cols + col;
                if (i >= children.Count)
                {
                    break;
                }

                // The child's top-left corner goes to the cell's top-left corner, inside the padding.
                Vector3 pos = children[i].localPosition;
                pos.x = xOffset + padding.x - mins[i].x;
                if (direction == Direction.Down)
                {
                    pos.y = -(yOffset + padding.y) - maxs[i].y;
                }
                else
                {
                    pos.y = yOffset + padding.y - mins[i].y;
                }
                children[i].localPosition = pos;

                xOffset += colWidth[col] + padding.x * 2f;
            }
            yOffset += rowHeight[row] + padding.y * 2f;
        }
    }
}

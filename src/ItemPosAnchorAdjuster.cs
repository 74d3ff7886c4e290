/*
 * Arranges the children of this transform in a grid of columns. Each child sits at its column's
 * left edge plus padding and is centred vertically in its row. Rows shift for a left, centre or
 * right anchor and stack downward or upward. Layout runs in Start and whenever Reposition is
 * called. Calls made before Start set repositionNow, so LateUpdate performs them, and
 * ExecuteInEditMode lets all of this run in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Auto-positioning script greatly simplifies it so the specified game objects are arranged in a table.
/// </summary>

[ExecuteInEditMode]
class ItemPosAnchorAdjuster : ItemAdjusterBase
{
    /// <summary>
    /// horizontal anchort
    /// </summary>

	public enum Anchor
	{
		Left,
		Center,
		Right
	}

    /// <summary>
    /// align to top or to bottom
    /// </summary>

	public enum Direction
	{
		Down,
		Up
	}

    /// <summary>
    /// number of columns, 0 to arrange all objects in a single row
    /// </summary>

    public int columns = 0; 


    /// <summary>
    /// Whether to re-position the objects when the layout changes.
    /// </summary>

	public bool repositionNow = false;

    /// <summary>
    /// horizontal anchort
    /// </summary>

	public Anchor anchor = Anchor.Center;

    /// <summary>
    /// Align to top or to bottom
    /// </summary>

	public Direction direction = Direction.Down;

    /// <summary>
    ///Leave out unenabled game object 
    /// </summary>

	public bool hideInactive = true;

    /// <summary>
    /// padding of game object when arranging
    /// </summary>

	public Vector2 padding = Vector2.zero;

    /// <summary>
    /// sort by name
    /// </summary>

	public bool sorted = false;

    public delegate void OnReposition();

    /// <summary>
    /// call back when re-layout done
    /// </summary>

	public OnReposition onReposition;

    private bool mStarted = false;


	

    /// <summary>
    /// Cached child list. The children getter rebuilds it only when it is empty, which Reposition
    /// ensures by clearing it first.
    /// </summary>
    List<Transform> mChildren = new List<Transform>();

    public static int SortByName(Transform a, Transform b)
	{
		// Uses culture-sensitive string.Compare on the object names.
		return string.Compare(a.name, b.name);
	}

    public List<Transform> children
    {
        get
        {
            if (mChildren.Count == 0)
            {
                Transform myTrans = transform;
                mChildren.Clear();
                for (int i = 0; i < myTrans.childCount; ++i)
                {
                    Transform t = myTrans.GetChild(i);
                    if (t && t.gameObject)
                    {
                        if (!hideInactive || NGUITools.GetActive(t.gameObject))
                        {
                            mChildren.Add(t);
                        }
                    }
                }
				
                if (sorted)
                {
                    mChildren.Sort(SortByName);
                }
            }
            return mChildren;
        }
    }

    void RepositionVariableSize(List<Transform> children)
    {
        float x = 0f;
        float contentWidth = 0f;

        // One extra row is always allocated. For example, 6 children in 3 columns give 3 rows, and
        // the last stays empty.
        int rows = columns > 0 ? children.Count / columns + 1 : 1;
        int cols = columns > 0 ? columns : children.Count;

        Bounds[,] bounds = new Bounds[rows, cols];
        // Default Bounds sit at the origin with zero size, so after Encapsulate each column and
        // row bounds also encloses (0,0,0).
        Bounds[] boundsForColumn = new Bounds[cols];
        Bounds[] boundsForRow = new Bounds[rows];

        int x1 = 0;
        int y1 = 0;

        for (int i = 0, imax = children.Count; i < imax; ++i)
        {
            Transform t = children[i];
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
            Vector3 localScale = t.localScale;
            // Scaling by the child's local scale puts the widget bounds in this transform's space.
            b.min = Vector3.Scale(b.min, localScale);
            b.max = Vector3.Scale(b.max, localScale);

            bounds[y1, x1] = b;
            boundsForColumn[x1].Encapsulate(b);
            boundsForRow[y1].Encapsulate(b);

            if (++x1 >= columns && columns > 0)
            {
                x1 = 0;
                y1++;
            }
        }

        float[] widthForRow = new float[rows];
        for (int i = 0, imax = children.Count; i < imax; ++i)
        {
            int c = columns > 0 ? i % columns : i;
            // Sums column width plus both paddings over the cells of each row. For example, 5
            // children in 3 columns give row 0 three column widths and row 1 two.
            widthForRow[columns > 0 ? i / columns : 0] += boundsForColumn[c].size.x + padding.x * 2f;
        }

        x1 = 0;
        y1 = 0;

        for (int i = 0, imax = children.Count; i < imax; ++i)
        {
            Transform t = children[i];

            Bounds b = bounds[y1, x1];
            Bounds boundsForCol = boundsForColumn[x1];
            Bounds boundsForCurRow = boundsForRow[y1];

            Vector3 pos = t.localPosition;
            pos.x = x + b.extents.x - b.center.x;
            // Together with the line above this reduces to x + padding.x - boundsForCol.min.x, so
            // every child's left edge lines up with its column's left edge.
            pos.x += (b.min.x - boundsForCol.min.x) + padding.x;

			switch (anchor)
			{
				case Anchor.Left:
					break;
				case Anchor.Center:
					pos.x -= 0.5f * widthForRow[y1];
					break;
				case Anchor.Right:
					pos.x -= widthForRow[y1];
					break;
				default:
					break;
			}
			
			if (direction == Direction.Down)
			{
                // With the next line this centres the child in its row. Example: row height 100,
                // child spanning -30..30, no padding: pos.y = -30, then -30 - 20 = -50, which puts
                // the child's centre at the row's middle.
                pos.y = -contentWidth - b.extents.y - b.center.y;
				pos.y += (b.max.y - b.min.y - boundsForCurRow.max.y + boundsForCurRow.min.y) * 0.5f - padding.y;
			}
			else 
			{
                pos.y = contentWidth + b.extents.y - b.center.y;
				pos.y -= (b.max.y - b.min.y - boundsForCurRow.max.y + boundsForCurRow.min.y) * 0.5f - padding.y ;
			}

            x += boundsForCol.max.x - boundsForCol.min.x + padding.x * 2f;
            t.localPosition = pos;

            if (++x1 >= columns && columns > 0)
            {
                x1 = 0;
                ++y1;
                x = 0f;
                // contentWidth accumulates row heights plus twice padding.y, and serves as the
                // vertical offset of the next row.
                contentWidth += boundsForCurRow.size.y + padding.y * 2f;
            }
        }
    }

    /// <summary>
    /// call this function for re-layout
    /// </summary>

    public void Reposition()
    {
        if (mStarted)
        {
            Transform myTrans = transform;
            mChildren.Clear();
            List<Transform> ch = children;

            if (ch.Count > 0)
            {
                RepositionVariableSize(ch);
            }

            // onReposition fires even when there were no children to place.
            if (onReposition != null) onReposition();
        }
        else
        {
            // Deferred: LateUpdate performs the layout once Start has run.
            repositionNow = true;
        }
    }

    void Start()
    {
        mStarted = true;
        Reposition();
    }

    void LateUpdate()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }
}

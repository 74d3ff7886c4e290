// Stands in for NGUI 2.x's UIDraggablePanel: scrolls a clipped panel's content. Moving the content
// moves the panel's transform and shifts its clip rectangle the other way, so the window stays put
// on screen. It works out the content's bounds from the widgets under it, keeps the content within
// the window (at once or with a spring), and is dragged through UIDragPanelContents (Press, Drag),
// along the axes that `scale` allows. OnDragStartCallback is this game's addition, called when a drag
// begins.

using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDragFinished();

    public enum DragEffect
    {
        None,
        Momentum,
        MomentumAndSpring,
    }

    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool restrictWithinPanel = true;
    public bool disableDragIfFits = false;
    public Vector3 scale = new Vector3(1f, 0f, 0f);
    public float momentumAmount = 35f;
    public Vector2 relativePositionOnReset = Vector2.zero;
    public OnDragFinished onDragFinished;
    public System.Action OnDragStartCallback;

    private UIPanel mPanel;
    private bool mPressed = false;
    private bool mDragStarted = false;
    private bool mShouldMove = false;

    private void Awake()
    {
        // The panel is required, as NGUI's RequireComponent makes it.
        if (panel == null)
        {
            mPanel = gameObject.AddComponent<UIPanel>();
        }
    }

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = NGUITools.Find<UIPanel>(gameObject);
            }
            return mPanel;
        }
    }

    /// <summary>
    /// Bounds of the content (the widgets under the panel) in the panel's space.
    /// </summary>
    public Bounds bounds
    {
        get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); }
    }

    /// <summary>
    /// Whether the content reaches outside the window along a draggable axis; always true unless
    /// disableDragIfFits.
    /// </summary>
    public bool shouldMove
    {
        get
        {
            if (!disableDragIfFits)
            {
                return true;
            }
            if (panel == null)
            {
                return false;
            }

            Vector4 clip = panel.clipRange;
            Bounds b = bounds;
            float hx = clip.z * 0.5f;
            float hy = clip.w * 0.5f;
            if (panel.clipping == UIDrawCall.Clipping.SoftClip)
            {
                hx -= panel.clipSoftness.x;
                hy -= panel.clipSoftness.y;
            }

            if (scale.x != 0f && (b.min.x < clip.x - hx || b.max.x > clip.x + hx))
            {
                return true;
            }
            if (scale.y != 0f && (b.min.y < clip.y - hy || b.max.y > clip.y + hy))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Brings the content back within the window: at once, or with a spring. True when it had to move.
    /// </summary>
    public bool RestrictWithinBounds(bool instant)
    {
        if (panel == null)
        {
            return false;
        }

        Bounds b = bounds;
        Vector3 constraint = panel.CalculateConstrainOffset(b.min, b.max);
        if (constraint.magnitude > 0.001f)
        {
            if (!instant && dragEffect == DragEffect.MomentumAndSpring)
            {
                SpringPanel.Begin(gameObject, transform.localPosition + constraint, 13f);
            }
            else
            {
                MoveRelative(constraint);
            }
            return true;
        }
        return false;
    }

    public void DisableSpring()
    {
        SpringPanel sp = NGUITools.Find<SpringPanel>(gameObject);
        if (sp != null)
        {
            sp.enabled = false;
        }
    }

    /// <summary>
    /// Scrolls to a relative place: x from 0 (left end) to 1 (right end), y from 0 (top) to 1 (bottom).
    /// </summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        DisableSpring();

        if (panel == null)
        {
            return;
        }
        Bounds b = bounds;
        if (b.min.x == b.max.x || b.min.y == b.max.y)
        {
            return;
        }

        Vector4 cr = panel.clipRange;
        float hx = cr.z * 0.5f;
        float hy = cr.w * 0.5f;
        float left = b.min.x + hx;
        float right = b.max.x - hx;
        float bottom = b.min.y + hy;
        float top = b.max.y - hy;

        if (panel.clipping == UIDrawCall.Clipping.SoftClip)
        {
            left -= panel.clipSoftness.x;
            right += panel.clipSoftness.x;
            bottom -= panel.clipSoftness.y;
            top += panel.clipSoftness.y;
        }

        // Along each draggable axis the window's centre goes to the chosen place and the content
        // moves the other way.
        float ox = left + (right - left) * x;
        float oy = top + (bottom - top) * y;

        Vector3 pos = transform.localPosition;
        if (scale.x != 0f)
        {
            pos.x += cr.x - ox;
            cr.x = ox;
        }
        if (scale.y != 0f)
        {
            pos.y += cr.y - oy;
            cr.y = oy;
        }
        if (!updateScrollbars)
        {
            transform.localPosition = pos;
            panel.clipRange = cr;
        }
    }

    public void ResetPosition()
    {
        SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, false);
    }

    /// <summary>
    /// Moves the content by a local offset, keeping the window in place.
    /// </summary>
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        if (panel != null)
        {
            Vector4 cr = panel.clipRange;
            cr.x -= relative.x;
            cr.y -= relative.y;
            panel.clipRange = cr;
        }
    }

    /// <summary>
    /// Moves the content by a world-space offset.
    /// </summary>
    public void MoveAbsolute(Vector3 absolute)
    {
        Vector3 a = transform.InverseTransformPoint(absolute);
        Vector3 b = transform.InverseTransformPoint(Vector3.zero);
        MoveRelative(a - b);
    }

    /// <summary>
    /// A touch on the content went down or up. Letting go springs the content back within the window
    /// and calls onDragFinished.
    /// </summary>
    public void Press(bool pressed)
    {
        if (!enabled || !NGUITools.GetActive(gameObject))
        {
            return;
        }

        mShouldMove = shouldMove;
        if (!mShouldMove)
        {
            return;
        }

        mPressed = pressed;
        if (pressed)
        {
            mDragStarted = false;
            DisableSpring();
        }
        else
        {
            if (restrictWithinPanel && panel != null && panel.clipping != UIDrawCall.Clipping.None
                && dragEffect == DragEffect.MomentumAndSpring)
            {
                RestrictWithinBounds(false);
            }
            if (onDragFinished != null)
            {
                onDragFinished();
            }
        }
    }

    /// <summary>
    /// The pressed touch moved by delta screen pixels (one pixel a unit of the panel's parent).
    /// </summary>
    public void Drag(Vector2 delta)
    {
        if (!enabled || !NGUITools.GetActive(gameObject) || !mShouldMove || !mPressed)
        {
            return;
        }

        if (!mDragStarted)
        {
            mDragStarted = true;
            if (OnDragStartCallback != null)
            {
                OnDragStartCallback();
            }
        }

        MoveRelative(new Vector3(delta.x * scale.x, delta.y * scale.y, 0f));

        if (restrictWithinPanel && panel != null && panel.clipping != UIDrawCall.Clipping.None
            && dragEffect != DragEffect.MomentumAndSpring)
        {
            RestrictWithinBounds(true);
        }
    }
}

// Stands in for NGUI 2.x's UIButtonColor: tints its target widget while pressed, and back to the
// default colour on release, with a short TweenColor. ResetTarget is this game's addition: it puts
// the default colour on the target at once.

using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
    public Color pressed = Color.grey;
    public float duration = 0.2f;

    private Color mColor = Color.white;
    private bool mStarted = false;

    public Color defaultColor
    {
        get
        {
            Start();
            return mColor;
        }
        set
        {
            Start();
            mColor = value;
        }
    }

    private void Start()
    {
        if (!mStarted)
        {
            mStarted = true;
            if (tweenTarget == null)
            {
                tweenTarget = gameObject;
            }
            UIWidget widget = NGUITools.Find<UIWidget>(tweenTarget);
            if (widget != null)
            {
                mColor = widget.color;
            }
        }
    }

    private void OnDisable()
    {
        if (mStarted)
        {
            ResetTarget();
        }
    }

    private void OnPress(bool isPressed)
    {
        if (enabled)
        {
            Start();
            TweenTo(isPressed ? pressed : mColor);
        }
    }

    public void ResetTarget()
    {
        Start();
        TweenColor tc = NGUITools.Find<TweenColor>(tweenTarget);
        if (tc != null)
        {
            tc.enabled = false;
        }
        UIWidget widget = NGUITools.Find<UIWidget>(tweenTarget);
        if (widget != null)
        {
            widget.color = mColor;
        }
    }

    private void TweenTo(Color c)
    {
        UIWidget widget = NGUITools.Find<UIWidget>(tweenTarget);
        if (widget == null)
        {
            return;
        }
        TweenColor tc = UITweener.Begin<TweenColor>(tweenTarget, duration);
        tc.from = widget.color;
        tc.to = c;
    }
}

// Stands in for NGUI 2.x's UIButtonScale: scales its target by `pressed` while pressed, and back on
// release, with a short TweenScale.

using UnityEngine;

/// <summary>
/// Press tweens the target to its start scale times pressed per axis, release back; disabling stops
/// the tween, restoring it.
/// </summary>
public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;

    private Vector3 mScale;
    private bool mStarted = false;

    private void Start()
    {
        if (!mStarted)
        {
            mStarted = true;
            if (tweenTarget == null)
            {
                tweenTarget = transform;
            }
            mScale = tweenTarget.localScale;
        }
    }

    private void OnDisable()
    {
        if (mStarted && tweenTarget != null)
        {
            TweenScale ts = NGUITools.Find<TweenScale>(tweenTarget.gameObject);
            if (ts != null)
            {
                ts.enabled = false;
            }
            tweenTarget.localScale = mScale;
        }
    }

    private void OnPress(bool isPressed)
    {
        if (enabled)
        {
            Start();
            TweenScale ts = UITweener.Begin<TweenScale>(tweenTarget.gameObject, duration);
            ts.from = tweenTarget.localScale;
            ts.to = isPressed ? Vector3.Scale(mScale, pressed) : mScale;
        }
    }
}

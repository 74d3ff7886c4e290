// Stands in for NGUI 2.x's UIButtonOffset: moves its target by `pressed` while pressed, and back on
// release, with a short TweenPosition.

using UnityEngine;

/// <summary>
/// Press tweens the target to its start position plus pressed, release tweens back; disabling stops
/// the tween and restores it.
/// </summary>
public class UIButtonOffset : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 pressed = new Vector3(2f, -2f, 0f);
    public float duration = 0.2f;

    private Vector3 mPos;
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
            mPos = tweenTarget.localPosition;
        }
    }

    private void OnDisable()
    {
        if (mStarted && tweenTarget != null)
        {
            TweenPosition tp = NGUITools.Find<TweenPosition>(tweenTarget.gameObject);
            if (tp != null)
            {
                tp.enabled = false;
            }
            tweenTarget.localPosition = mPos;
        }
    }

    private void OnPress(bool isPressed)
    {
        if (enabled)
        {
            Start();
            TweenPosition tp = UITweener.Begin<TweenPosition>(tweenTarget.gameObject, duration);
            tp.from = tweenTarget.localPosition;
            tp.to = isPressed ? mPos + pressed : mPos;
        }
    }
}

// Stands in for NGUI 2.x's UITweener, the base of the tweens: moves a factor from 0 to 1 (or back)
// over `duration` seconds of the simulated frames, shaped by `method` (and `animationCurve`), played
// once, looped or ping-ponged. When a one-way play ends it calls onFinished, sends callWhenFinished to
// eventReceiver, and disables itself.

using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
        BounceOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public delegate void OnFinished(UITweener tween);

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public bool ignoreTimeScale = true;
    public float delay = 0f;
    public float duration = 1f;
    public bool steeperCurves = false;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public OnFinished onFinished;

    private bool mStarted = false;
    private float mStartTime = 0f;
    private float mLastRealTime = 0f;
    private float mAmountPerDelta = 1f;
    private float mFactor = 0f;

    private float amountPerDelta
    {
        get
        {
            if (duration <= 0f)
            {
                return 1000f;
            }
            return Mathf.Abs(1f / duration) * Mathf.Sign(mAmountPerDelta);
        }
    }

    private void OnEnable()
    {
        mLastRealTime = Time.realtimeSinceStartup;
    }

    private void Update()
    {
        // With ignoreTimeScale the tween runs on real time, so it still plays while the game is paused.
        float now = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
        float delta = ignoreTimeScale ? now - mLastRealTime : Time.deltaTime;
        mLastRealTime = Time.realtimeSinceStartup;

        if (!mStarted)
        {
            mStarted = true;
            mStartTime = now + delay;
            delta = 0f;
        }
        if (now < mStartTime)
        {
            return;
        }

        mAmountPerDelta = amountPerDelta;
        mFactor += mAmountPerDelta * delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f)
            {
                mFactor -= Mathf.Floor(mFactor);
            }
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (mFactor > 1f || mFactor < 0f || duration <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);

            if (onFinished != null)
            {
                onFinished(this);
            }
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            }

            // A callback may have started the tween again; only a tween still at its end stops.
            if ((mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f))
            {
                enabled = false;
            }
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    /// <summary>
    /// Applies the tween at the given factor, shaped by the method and the curve.
    /// </summary>
    private void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);

        if (method == Method.EaseIn)
        {
            val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
            if (steeperCurves)
            {
                val *= val;
            }
        }
        else if (method == Method.EaseOut)
        {
            val = Mathf.Sin(0.5f * Mathf.PI * val);
            if (steeperCurves)
            {
                val = 1f - val;
                val = 1f - val * val;
            }
        }
        else if (method == Method.EaseInOut)
        {
            float pi2 = Mathf.PI * 2f;
            if (steeperCurves)
            {
                val = val * 2f - 1f;
                float sign = Mathf.Sign(val);
                val = 1f - Mathf.Abs(val);
                val = 1f - val * val;
                val = sign * val * 0.5f + 0.5f;
            }
            else
            {
                val = val - Mathf.Sin(val * pi2) / pi2;
            }
        }
        else if (method == Method.BounceIn)
        {
            val = Bounce(val);
        }
        else if (method == Method.BounceOut)
        {
            val = 1f - Bounce(1f - val);
        }

        OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
    }

    /// <summary>
    /// A ball dropped from 1 bouncing three times, landing at 1.
    /// </summary>
    private static float Bounce(float val)
    {
        if (val < 0.363636f)
        {
            return 7.5625f * val * val;
        }
        if (val < 0.727272f)
        {
            val -= 0.545454f;
            return 7.5625f * val * val + 0.75f;
        }
        if (val < 0.909090f)
        {
            val -= 0.818181f;
            return 7.5625f * val * val + 0.9375f;
        }
        val -= 0.9545454f;
        return 7.5625f * val * val + 0.984375f;
    }

    /// <summary>
    /// Plays toward the end (forward) or back toward the start, from where the tween stands.
    /// </summary>
    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward)
        {
            mAmountPerDelta = -mAmountPerDelta;
        }
        enabled = true;
    }

    /// <summary>
    /// Goes back to the start of the current direction and applies it; the delay counts again.
    /// </summary>
    public void Reset()
    {
        mStarted = false;
        mFactor = (mAmountPerDelta < 0f) ? 1f : 0f;
        Sample(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>
    /// Adds the tween to go (or takes the one there), set to play once, forward, from the start over
    /// duration seconds, with no finish callbacks.
    /// </summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = NGUITools.Find<T>(go);
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }

        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.mAmountPerDelta);
        comp.style = Style.Once;
        comp.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.onFinished = null;
        comp.enabled = true;
        return comp;
    }
}

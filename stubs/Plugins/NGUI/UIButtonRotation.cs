// Stands in for NGUI 2.x's UIButtonRotation: turns its target by the `pressed` angles while pressed,
// and back on release.

using UnityEngine;

public class UIButtonRotation : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 pressed = Vector3.zero;

    private Quaternion mRot;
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
            mRot = tweenTarget.localRotation;
        }
    }

    private void OnDisable()
    {
        if (mStarted && tweenTarget != null)
        {
            tweenTarget.localRotation = mRot;
        }
    }

    private void OnPress(bool isPressed)
    {
        if (enabled)
        {
            Start();
            tweenTarget.localRotation = isPressed ? mRot * Quaternion.Euler(pressed) : mRot;
        }
    }
}

// Stands in for NGUI 2.x's SpringPanel: springs a clipped panel's content to a target position over
// the simulated frames (shifting the clip rectangle the other way, as a drag does), then disables
// itself and calls onFinished.

using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    private float mThreshold = 0f;

    private void Update()
    {
        Vector3 before = transform.localPosition;
        if (mThreshold == 0f)
        {
            // Close enough is half a percent of the starting distance.
            mThreshold = (target - before).magnitude * 0.005f;
        }

        Vector3 after = NGUIMath.SpringLerp(before, target, strength, Time.deltaTime);
        bool finished = mThreshold >= (after - target).magnitude;
        if (finished)
        {
            after = target;
            enabled = false;
        }

        transform.localPosition = after;
        Vector3 offset = after - before;

        UIPanel panel = NGUITools.Find<UIPanel>(gameObject);
        if (panel != null)
        {
            Vector4 cr = panel.clipRange;
            cr.x -= offset.x;
            cr.y -= offset.y;
            panel.clipRange = cr;
        }

        if (finished && onFinished != null)
        {
            onFinished();
        }
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = NGUITools.Find<SpringPanel>(go);
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.mThreshold = 0f;
        sp.enabled = true;
        return sp;
    }
}

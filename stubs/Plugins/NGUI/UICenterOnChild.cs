// Stands in for NGUI 2.x's UICenterOnChild: on its draggable panel, springs the content so that the
// child nearest the window's centre sits in the centre; again whenever a drag ends. onFinished is
// called when the spring arrives; centeredObject is that child.

using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;

    private UIDraggablePanel mDrag;
    private GameObject mCenteredObject;

    public GameObject centeredObject
    {
        get { return mCenteredObject; }
    }

    private void OnEnable()
    {
        Recenter();
    }

    private void OnDragFinished()
    {
        if (enabled)
        {
            Recenter();
        }
    }

    public void Recenter()
    {
        if (mDrag == null)
        {
            mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
            if (mDrag == null)
            {
                enabled = false;
                return;
            }
            mDrag.onDragFinished = OnDragFinished;
        }
        if (mDrag.panel == null)
        {
            return;
        }

        // The window's centre in world space.
        Vector4 clip = mDrag.panel.clipRange;
        Transform dt = mDrag.panel.transform;
        Vector3 center = dt.localPosition;
        center.x += clip.x;
        center.y += clip.y;
        if (dt.parent != null)
        {
            center = dt.parent.TransformPoint(center);
        }

        float min = float.MaxValue;
        Transform closest = null;
        Transform trans = transform;
        for (int i = 0; i < trans.childCount; ++i)
        {
            Transform t = trans.GetChild(i);
            float sqrDist = (t.position - center).sqrMagnitude;
            if (NGUITools.GetActive(t.gameObject) && sqrDist < min)
            {
                min = sqrDist;
                closest = t;
            }
        }

        if (closest == null)
        {
            mCenteredObject = null;
            return;
        }

        mCenteredObject = closest.gameObject;
        Vector3 offset = dt.InverseTransformPoint(closest.position) - dt.InverseTransformPoint(center);
        if (mDrag.scale.x == 0f)
        {
            offset.x = 0f;
        }
        if (mDrag.scale.y == 0f)
        {
            offset.y = 0f;
        }
        if (mDrag.scale.z == 0f)
        {
            offset.z = 0f;
        }
        SpringPanel.Begin(mDrag.gameObject, dt.localPosition - offset, springStrength).onFinished = onFinished;
    }
}

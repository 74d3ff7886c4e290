// Stands in for NGUI 2.x's UICamera, the way input reaches the UI. There is no screen to raycast here:
// the player names the object it touches and calls the stand-in-only entries Click, Drag and Type,
// which send the object the same messages NGUI sends (OnPress, OnSelect, OnClick, OnDrag, OnInput) by
// SendMessage. EnableUICamera is this game's switch that turns UI input off and on.

using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    private static Camera mCurrentCamera = null;
    private static List<UICamera> mList = new List<UICamera>();
    private static bool mInputEnabled = true;
    private static GameObject mSel = null;

    /// <summary>
    /// The camera of the event being delivered; before any event, the main camera.
    /// </summary>
    public static Camera currentCamera
    {
        get { return mCurrentCamera != null ? mCurrentCamera : Camera.mainCamera; }
        set { mCurrentCamera = value; }
    }

    /// <summary>
    /// The object that has the focus (the last one pressed); it gets OnSelect(false) when it loses it
    /// and OnSelect(true) when it gets it.
    /// </summary>
    public static GameObject selectedObject
    {
        get { return mSel; }
        set
        {
            if (mSel == value)
            {
                return;
            }
            if (mSel != null)
            {
                Notify(mSel, "OnSelect", false);
            }
            mSel = value;
            if (mSel != null)
            {
                Notify(mSel, "OnSelect", true);
            }
        }
    }

    private void Awake()
    {
        mList.Add(this);
        if (mCurrentCamera == null)
        {
            mCurrentCamera = camera;
        }
    }

    private void OnDestroy()
    {
        mList.Remove(this);
    }

    public static void EnableUICamera(bool enable)
    {
        mInputEnabled = enable;
        foreach (UICamera cam in mList)
        {
            cam.enabled = enable;
        }
    }

    /// <summary>
    /// Stand-in entry: a touch that presses go and lets go over it. Sends OnPress(true), selects go,
    /// then OnPress(false) and OnClick. False when UI input is off or go is not active.
    /// </summary>
    public static bool Click(GameObject go)
    {
        if (!BeginEvent(go))
        {
            return false;
        }
        Notify(go, "OnPress", true);
        selectedObject = go;
        Notify(go, "OnPress", false);
        Notify(go, "OnClick", null);
        return true;
    }

    /// <summary>
    /// Stand-in entry: a touch that presses go, moves by delta (screen pixels) and lets go. Sends
    /// OnPress(true), selects go, then OnDrag(delta) and OnPress(false); no click, as the touch moved.
    /// </summary>
    public static bool Drag(GameObject go, Vector2 delta)
    {
        if (!BeginEvent(go))
        {
            return false;
        }
        Notify(go, "OnPress", true);
        selectedObject = go;
        Notify(go, "OnDrag", delta);
        Notify(go, "OnPress", false);
        return true;
    }

    /// <summary>
    /// Stand-in entry: typed text for go (selected first if it is not). Sends OnInput(text); a line
    /// break in the text is the Enter key.
    /// </summary>
    public static bool Type(GameObject go, string text)
    {
        if (!BeginEvent(go))
        {
            return false;
        }
        selectedObject = go;
        Notify(go, "OnInput", text);
        return true;
    }

    private static bool BeginEvent(GameObject go)
    {
        if (!mInputEnabled || !NGUITools.GetActive(go))
        {
            return false;
        }

        foreach (UICamera cam in mList)
        {
            if (cam != null && cam.enabled && cam.camera != null)
            {
                mCurrentCamera = cam.camera;
                return true;
            }
        }
        return true;
    }

    private static void Notify(GameObject go, string funcName, object obj)
    {
        if (NGUITools.GetActive(go))
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }
}

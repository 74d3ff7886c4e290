using System;
using UnityEngine;

/// <summary>
/// Turns touches on the map into the scene's touch events (begin, hold, drag, end), each with the
/// ground point under the finger, and moves the map camera: a drag pans it while dragging the
/// camera is on, and SetCameraLookTarget glides it to a point.
/// </summary>
[AddComponentMenu("Scene/ScreenDrag")]
public class ScreenDrag : MonoBehaviour
{
    public Action<Vector3> touchBeginCallBack;
    public Action<Vector3> touchHoldCallBack;
    public Action<Vector3> dragCallBack;
    public Action<Vector3> touchEndCallBack;

    /// <summary>
    /// How far, in world units, the finger must move on the ground before a touch is a drag.
    /// </summary>
    public int selCellSize = 1;

    /// <summary>
    /// Seconds a touch must stay still before it is a hold.
    /// </summary>
    public float holdTime = 0.3f;

    private bool _enableDragCamera = true;
    private bool _enableTouch = true;

    private bool _mouseDown;
    private bool _touching;
    private bool _dragging;
    private bool _held;
    private float _touchBeginTime;
    private Vector3 _touchBeginPos;
    private Vector3 _lastPickPos;

    private bool _hasNormalCameraPos;
    private Vector3 _normalCameraPos;

    private bool _playCameraAnim;
    private Vector3 _animFrom;
    private Vector3 _animTo;
    private float _animTime;
    private float _animElapsed;

    /// <summary>
    /// The point of the ground (y = 0) under a screen position, seen from the main camera.
    /// </summary>
    public static Vector3 GetPickPos(Vector3 screenPos)
    {
        Camera cam = Camera.main;
        Ray ray = cam.ScreenPointToRay(screenPos);
        if (Mathf.Abs(ray.direction.y) < 0.0001f)
        {
            Vector3 pos = cam.ScreenToWorldPoint(screenPos);
            pos.y = 0;
            return pos;
        }
        float dist = -ray.origin.y / ray.direction.y;
        Vector3 pick = ray.origin + ray.direction * dist;
        pick.y = 0;
        return pick;
    }

    public void EnableDragCamera(bool enable)
    {
        _enableDragCamera = enable;
    }

    /// <summary>
    /// Turning touch off ends a touch in progress without its end event.
    /// </summary>
    public void EnableTouch(bool enable)
    {
        _enableTouch = enable;
        if (!enable)
        {
            _touching = false;
        }
    }

    public bool IsPlayCameraAnim()
    {
        return _playCameraAnim;
    }

    /// <summary>
    /// Glides the camera over time seconds until it looks at target.
    /// </summary>
    public void SetCameraLookTarget(Vector3 target, float time)
    {
        Camera cam = Camera.main;
        if (cam == null)
        {
            return;
        }
        RememberNormalCameraPos(cam);
        Vector3 offset = target - GetPickPos(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));
        offset.y = 0;
        PlayCameraAnim(cam.transform.position, cam.transform.position + offset, time);
    }

    /// <summary>
    /// Glides the camera back to where it stood when the map started.
    /// </summary>
    public void PlayGotoNormalCameraAnim()
    {
        Camera cam = Camera.main;
        if (cam == null || !_hasNormalCameraPos)
        {
            return;
        }
        PlayCameraAnim(cam.transform.position, _normalCameraPos, 0.5f);
    }

    void Start()
    {
        if (Camera.main != null)
        {
            RememberNormalCameraPos(Camera.main);
        }
    }

    void Update()
    {
        UpdateCameraAnim();
        if (!_enableTouch)
        {
            return;
        }

        bool down = Input.GetMouseButton(0);
        bool wasDown = _mouseDown;
        _mouseDown = down;
        if (down && !wasDown)
        {
            _touching = true;
            _dragging = false;
            _held = false;
            _touchBeginTime = Time.realtimeSinceStartup;
            _touchBeginPos = GetPickPos(Input.mousePosition);
            _lastPickPos = _touchBeginPos;
            PlayerNetStateManager.RecordTime();
            PlayerNetStateManager.OnPlayerOperation();
            DebugCheatUi.OnPress(Input.mousePosition);
            if (touchBeginCallBack != null)
            {
                touchBeginCallBack(_touchBeginPos);
            }
        }
        else if (_touching && down)
        {
            Vector3 pos = GetPickPos(Input.mousePosition);
            if (!_dragging && Vector3.Distance(pos, _touchBeginPos) >= selCellSize)
            {
                _dragging = true;
            }
            if (!_dragging && !_held && Time.realtimeSinceStartup - _touchBeginTime >= holdTime)
            {
                _held = true;
                if (touchHoldCallBack != null)
                {
                    touchHoldCallBack(pos);
                }
            }
            if (_dragging && pos != _lastPickPos)
            {
                if (dragCallBack != null)
                {
                    dragCallBack(pos);
                }
                if (_enableDragCamera && Camera.main != null)
                {
                    // The camera moves so that the point first touched stays under the finger.
                    Vector3 offset = _lastPickPos - pos;
                    offset.y = 0;
                    Camera.main.transform.position += offset;
                    pos = GetPickPos(Input.mousePosition);
                }
                _lastPickPos = pos;
            }
        }
        else if (_touching && !down)
        {
            _touching = false;
            if (touchEndCallBack != null)
            {
                touchEndCallBack(GetPickPos(Input.mousePosition));
            }
        }
    }

    private void RememberNormalCameraPos(Camera cam)
    {
        if (!_hasNormalCameraPos)
        {
            _normalCameraPos = cam.transform.position;
            _hasNormalCameraPos = true;
        }
    }

    private void PlayCameraAnim(Vector3 from, Vector3 to, float time)
    {
        _animFrom = from;
        _animTo = to;
        _animTime = Mathf.Max(time, 0.0001f);
        _animElapsed = 0;
        _playCameraAnim = true;
    }

    private void UpdateCameraAnim()
    {
        if (!_playCameraAnim || Camera.main == null)
        {
            return;
        }
        _animElapsed += Time.deltaTime;
        float t = Mathf.Clamp01(_animElapsed / _animTime);
        Camera.main.transform.position = Vector3.Lerp(_animFrom, _animTo, t);
        if (t >= 1)
        {
            _playCameraAnim = false;
        }
    }
}

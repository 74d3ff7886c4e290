/*
 * Wraps an NGUI button. OnClick and OnPress only set flags, and Update turns those flags into
 * calls of the registered delegate: once per click, debounced by CLICK_INTERVAL, or repeatedly
 * while held when supportHold is on. SetClickEnable switches the NGUI press-effect components and
 * the _enableClick gate, then calls SetButtonEnable to show the enabled or disabled look. That
 * look comes from a sprite swap, UIButtonColor colours or a background tint. When the Background
 * and Frame sprites and the label are not assigned, OnEnable finds them among the children.
 */
using UnityEngine;

/// <summary>
/// Button widget 
/// </summary>
[AddComponentMenu("UI/Items/ItemButton")]
public class ItemButton : ItemBase
{
    private const string _disableSpriteName = "BtnGray";
    /// <summary>
    /// Shortest repeat interval in seconds during a hold, reached two seconds in; _holdSpeedMin is
    /// the starting, longest interval.
    /// </summary>
    private const float _holdSpeedMax = 0.05f;
    private const float _holdSpeedMin = 0.25f;
    /// <summary>
    /// Clicks arriving within this many seconds of mLastClick are ignored.
    /// </summary>
    protected const float CLICK_INTERVAL = 0.2f;
    /// <summary>
    /// Set by OnClick and consumed by the next Update, which invokes the delegate.
    /// </summary>
    protected bool mClicked = false;
    protected float mLastClick = 0f;

    /// <summary>
    /// delegate when button clicked
    /// </summary>
    public delegate void OnButtonIdxPressedDelegate(int idx);

    /// <summary>
    /// button idx; can be used along with btnIdx, to decide which button was clicked
    /// </summary>
    public int idx;

    /// <summary>
    /// background sprite
    /// </summary>
    public UISprite background;

    /// <summary>
    /// frame sprite
    /// </summary>
    public UISprite frame;

    /// <summary>
    /// mask sprite
    /// </summary>
    public UISprite maskIcon;

    /// <summary>
    /// text label
    /// </summary>
    public UILabel label;

    /// <summary>
    /// whether support hold click
    /// </summary>
    public bool supportHold;
   
    /// <summary>
    /// color of btn when enable
    /// </summary>
    public Color enableColor = Color.white;

    /// <summary>
    /// color of btn when disable
    /// </summary>
    public Color disableColor = Color.gray;

    /// <summary>
    /// whether use a undable sprite to distinct this buttom is disable or not, especially for sprites with 9-slice property, which will auto-stretch when move between different state
    /// </summary>
	public bool useDisableSprite = false;

    /// <summary>
    /// Background sprite name remembered the first time SetButtonEnable runs with useDisableSprite,
    /// so the sprite can be restored after showing the disable sprite.
    /// </summary>
    private string _enableSprite;

    private bool _enableClick = true;

    private BoxCollider _collider;
    private OnButtonIdxPressedDelegate _delegateBtnPressed;
    private OnButtonIdxPressedDelegate _eventButtonCallBack;
    private UIButton _btn;
    private bool _isPressed;
    private bool _isHold;
    /// <summary>
    /// Time.time of the press, or of the last repeat fired during a hold.
    /// </summary>
    private float _lastPressTime;
    private float _holdStartTime;
    /// <summary>
    /// Current repeat interval during a hold, shrinking from 0.25 toward 0.05 seconds.
    /// </summary>
    private float _holdSpeed;

    private void OnEnable()
    {
        // Only sprites named exactly Background or Frame are picked, and the first match for each
        // wins.
        if (background == null || frame == null)
        {
            UISprite[] sprites = transform.GetComponentsInChildren<UISprite>();

            foreach(UISprite sprite in sprites)
            {
                if (background == null && sprite.name == "Background")
                {
                    background = sprite;
                }
                else if (frame == null && sprite.name == "Frame")
                {
                    frame = sprite;
                }
            }
        }

        if (label == null)
        {
            label = transform.GetComponentInChildren<UILabel>();
        }

        // Re-applies a disabled click state each time the object becomes active, so the effect
        // components and colours match _enableClick.
        if (!_enableClick)
        {
            SetClickEnable(false);
        }
    }

    private void OnDisable()
    {
        // Clears press, hold and pending click so none of them carries over when the object is
        // activated again.
        _isPressed = false; 
        _isHold = false; 
        mClicked = false; 
    }

    public override void Reset()
    {

    }

    private void EnsureCollider()
    {
        _collider = NGUITools.AddWidgetCollider(gameObject);
    }

    /// <summary>
    /// set sprite name of background, if it is different from current, uv will change with it
    /// </summary>
    public void SetBackgoundSprite(string name_)
    {
        // Also runs for a null or empty name, even one equal to the current name. The collider is
        // then refit to the new sprite through NGUITools.AddWidgetCollider.
        if (background != null && (name_ != background.spriteName || string.IsNullOrEmpty(name_)))
        {
            background.spriteName = name_;
            background.UpdateUVs(true);
            EnsureCollider();
        }
    }

    public void SetBackgroundColor(Color color)
    {
        if(background != null)
        {
            background.color = color;
        }
    }

    public void SetLabelText(string text)
    {
        if (label != null && label != null)
        {
            label.text = text;
        }
    }

    public void SetLabelColor(Color color)
    {
        if (label != null && label != null)
        {
            label.color = color;
        }
    }

    /// <summary>
    /// set sprite name of frame, if it is different from current, uv will change with it
    /// </summary>
    public void SetFrameSprite(string name_)
    {
        if(frame != null && name_ != frame.spriteName)
        {
            frame.spriteName = name_;
            frame.UpdateUVs(true);
        }
    }

    /// <summary>
    /// set frame color
    /// </summary>
    public void SetFrameColor(Color color)
    {
        if (frame != null && frame != null)
        {
            frame.color = color;
        }
    }

    public Vector2 GetButtonSize()
    {
        if(_collider == null)
        {
            _collider = GetComponent<BoxCollider>();
        }

        return _collider.size;
    }

    /// <summary>
    /// set entire button size
    /// </summary>
    public Vector2 SetButtonSize
    {
        // Applies only once _collider has been cached by EnsureCollider, GetButtonSize,
        // GetColliderSize or SetClickEnable; otherwise the value is dropped.
        set
        {
            if(_collider != null)
            {
                _collider.size = value;
            }
        }
    }

    /// <summary>
    /// set center point of button transform
    /// </summary>
    public Vector2 SetButtonCenter
    {
        set
        {
            // Same caching rule as SetButtonSize: without a cached collider the value is dropped.
            if(_collider != null)
            {
                _collider.center = value;
            }
        }
    }

    public bool GetEnableClick
    {
        get
        {
            return _enableClick;
        }
    }

    /// <summary>
    /// set frame size only
    /// </summary>
    public void SetButtonWidth(float size)
    {
        if (frame != null)
        {
            Transform trans = frame.transform;
            Vector3 scale = trans.localScale;
            // Width is set through the frame's local x scale, not through the collider.
            scale.x = size;
            trans.localScale = scale;
        }
    }

    /// <summary>
    /// get the local scale of the background sprite
    /// </summary>
    public Vector2 GetBackgroundSize
    {
        get
        {
            if(background != null)
            {
                // The z scale is dropped by the conversion to Vector2.
                return background.transform.localScale;
            }

            return Vector2.zero;
        }
    }

    public Vector2 GetColliderSize()
    {
        if (_collider == null)
        {
            _collider = GetComponent<BoxCollider>();
        }

        if(_collider != null){
            return _collider.size;
        }else{
            // Falls back to Vector2.one when the object has no BoxCollider.
            return Vector2.one;
        }
    }

    /// <summary>
    /// enable or disable button
    /// </summary>
    public void SetButtonEnable(bool enable)
    {
        // While an event runs, a button with an EventButton whose MenuIconType is NONE only tints
        // every child sprite. A BtnVIP button on that path is left untouched.
        if (EventManage.Instance.GetEventRun)
        {          
            EventButton eButton = GetComponent<EventButton>();
            if (eButton != null && eButton.MenuIconType == SDK_MOBILE.Library.Menu.MenuIconType.NONE)
            {
				if(eButton.ButtonType == AutoGenerate.Type.TipButtonType.BtnVIP)
					return;
                UISprite[] _renders = GetComponentsInChildren<UISprite>();
                foreach (UISprite _render in _renders)
                {
                    _render.color = enable ? enableColor : disableColor;
                }
                return;
            }
        }

        UIButtonColor color = gameObject.GetComponent<UIButtonColor>();
        // The looks are exclusive in this order: sprite swap first, then UIButtonColor colours,
        // then a plain background tint.
        if (useDisableSprite)
        {
            if(background != null)
            {
                if (string.IsNullOrEmpty(_enableSprite))
                {
                    _enableSprite = background.spriteName;
                }

                // If the background had no sprite name, nothing is swapped.
                if (!string.IsNullOrEmpty(_enableSprite))
                {
                    background.spriteName = enable ? _enableSprite : _disableSpriteName;
                }
            }
        }
        else if (color != null)
        {
            if (enable)
            {
                color.defaultColor = enableColor;
                color.pressed = enableColor;
                color.hover = enableColor;
            }
            else
            {
                color.defaultColor = disableColor;
                color.pressed = disableColor;
                color.hover = disableColor;
            }
            // Applies the new default colour at once instead of waiting for the next hover or
            // press.
            color.ResetTarget();
        }
        else if(background != null)
        {
            background.color = enable ? enableColor : disableColor;
        }
    }

    /// <summary>
    /// enable or disable the clicking of button 
    /// </summary>
    public void SetClickEnable(bool enable)
    {
        if (_collider == null)
        {
            _collider = GetComponent<BoxCollider>();
        }

        // Disabling these components stops the offset, scale, rotation and colour press feedback
        // while clicks are off.
        UIButtonOffset buttonOffset = gameObject.GetComponent<UIButtonOffset>();
        if (buttonOffset != null)
        {
            buttonOffset.enabled = enable;
        }

        UIButtonScale buttonScale = gameObject.GetComponent<UIButtonScale>();
        if (buttonScale != null)
        {
            buttonScale.enabled = enable;
        }

        UIButtonRotation button_rot = gameObject.GetComponent<UIButtonRotation>();
        if (button_rot != null)
        {
            button_rot.enabled = enable;
        }

        UIButtonColor color = gameObject.GetComponent<UIButtonColor>();
        if (color != null)
        {
            color.enabled = enable;
        }

        // Gates both OnClick and Update; the visuals follow from the SetButtonEnable call below.
        _enableClick = enable;

        SetButtonEnable(enable);
    }

    /// <summary>
    /// whether button support hold operation
    /// </summary>
    public void EnableHold(bool enable)
    {
        supportHold = enable;
        if (!supportHold)
        {
            // Turning hold off also ends a hold in progress.
            _isHold = false;
        }
    }

    /// <summary>
    /// set callback
    /// </summary>
    public void SetBtnCallback(int iIdx, OnButtonIdxPressedDelegate iDelegate)
    {
        idx = iIdx;
        _delegateBtnPressed = iDelegate;

        // Registering a callback resets disableColor to gray, replacing any value set in the
        // inspector.
        disableColor = Color.gray;
    }

    public void SetEventButtonCallBack(OnButtonIdxPressedDelegate iDelegate)
    {
        // Works once: on a click it fires with 0 after the main delegate while EventState reports
        // building started, and is then cleared.
        _eventButtonCallBack = iDelegate;
    }

    private void OnClick()
    {
        _isPressed = false;
        // A click that ends a hold is swallowed here instead of producing an extra call.
        if (_isHold)
        {
            _isHold = false;
            return;
        }

        if (_enableClick == false)
        {
            DebugLog.LogWarningFilter(DebugFilter.ui, "Clicked on button NOT set click enabled!");
            return;
        }

        // Debounce example: with mLastClick at 10.0, a click at 10.15 is ignored and one at 10.25
        // is accepted.
        if (Time.realtimeSinceStartup - mLastClick > CLICK_INTERVAL)
        {
            mClicked = true;
        }
    }

    private void OnPress(bool bIsPressed)
    {
        // Without supportHold, presses are ignored and only OnClick drives the button.
        if (!supportHold)
        {
            return;
        }
        if (bIsPressed)
        {
            _isPressed = true;
            _isHold = false;
            _lastPressTime = Time.time;
        }
        else
        {
            _isPressed = false;
            if (_isHold)
            {
                // Stamps the release of a hold as a click time, so an OnClick arriving within
                // CLICK_INTERVAL afterwards fails the debounce check.
                mLastClick = Time.realtimeSinceStartup;
            }
            _isHold = false;
        }
    }

    /// <summary>
    /// changes button state
    /// </summary>
    private void Update()
    {
        if (_enableClick == false)
        {
            return;
        }
        if (_isHold)
        {
            float time = Time.time;
            // A repeat fires each time _holdSpeed elapses. Mathf.Lerp clamps its factor, so one
            // second into the hold the interval is 0.25 + (0.05 - 0.25) * 0.5 = 0.15, and from two
            // seconds on it stays 0.05.
            if (time - _lastPressTime > _holdSpeed)
            {
                _holdSpeed = Mathf.Lerp(_holdSpeedMin, _holdSpeedMax, (time - _holdStartTime) / 2.0f);
                _lastPressTime = time;

                if (_delegateBtnPressed != null)
                {
                    _delegateBtnPressed(idx);
                }
            }
        }
        else if (_isPressed)
        {
            float time = Time.time;
            // A press held longer than 0.5 seconds ends the press state. If hold is still
            // supported, it starts a hold at the slowest repeat interval.
            if (time - _lastPressTime > 0.5f)
            {
                _isPressed = false;
                if (supportHold)
                {
                    _isHold = true;
                    _lastPressTime = time;
                    _holdSpeed = _holdSpeedMin;
                    _holdStartTime = time;
                }
            }
        }
        
        if (mClicked)
        {
            // Stamps the dispatch time used by the OnClick debounce and reports player activity
            // before invoking the delegate.
            mLastClick = Time.realtimeSinceStartup;
            mClicked = false;
            PlayerNetStateManager.RecordTime();
            PlayerNetStateManager.OnPlayerOperation();

            if (_delegateBtnPressed != null)
            {
                _delegateBtnPressed(idx);
                // The event callback runs only when a main delegate is registered.
                if (_eventButtonCallBack != null && EventState.Instance.GetisStartBuilding)
                {
                    _eventButtonCallBack(0);
                    _eventButtonCallBack = null;
                }
            }
        }
    }
}

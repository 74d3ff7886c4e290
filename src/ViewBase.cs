/*
 * Base for UI views: Awake registers the view with UIManager and runs Init once, which builds an
 * optional dimmed background and a disabled scale tween, wires the return and close buttons and
 * hides the view. ActiveAnim is the usual opening path: Active shows and registers the view,
 * RefreshView fills it, and DelayActive keeps it off-screen for three frames before playing the
 * tween or snapping it into place. DeActiveAnim hides it after four frames. Subclasses hook in
 * through RefreshView, the listener methods, OnUpdate via Run, and the animation start and finish
 * callbacks.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("UI/Views/ViewBase")]
public class ViewBase : MonoBehaviour
{
    /// <summary>
    /// The open tween grows the view from half to full size in x and y over AnimationTime.
    /// </summary>
    protected static readonly Vector3 ScaleBeginSize = new Vector3(0.5f, 0.5f, 1);
    protected static readonly Vector3 ScaleEndSize = new Vector3(1, 1, 1);

    protected const float AnimationTime = 0.2f;

    public ItemButton btnClose;
    public ItemButton btnReturn;
    private enum AnimType
    {
        None = 0,
        Active,
        DeActive
    }

    private bool _inited;
    private bool _isActive;
    private bool _needSwitchView;

    private UIAnchor[] _anchors;
    protected GameObject _background;
    protected TweenScale _tweenScale;

    /// <summary>
    /// Tells OnAnimationFinish which hook to run when the scale tween ends; it is reset to None
    /// once handled.
    /// </summary>
    private AnimType _animType = 0;

    protected AnimationCurve MyCurve
    {
        get
        {
            // Borrows the curve from a TweenScale on the config object, and gives null when that
            // object has none.
            TweenScale ts = ConfigManager.Instance.GetComponent<TweenScale>();
            return ts != null ? ts.animationCurve : null;
        }
    }

    protected virtual void Awake()
    {
        // InitAndAddToViewManager does the same registration; the _inited guard makes whichever
        // Init runs second return at once.
        UIManager.Instance.AddView(this);
        Init();
    }

    private void OnDestroy()
    {
        // Stops any DelayActive or DeActiveLater still waiting on frames.
        StopAllCoroutines();
    }

    public bool IsActive()
    {
        return _isActive;
    }

    public virtual bool IsMain()
    {
        return false;
    }

    protected virtual bool NeedAnchorUpdate()
    {
        return false;
    }

    protected void EnableReturn(bool enable)
    {
        if (btnReturn)
        {
            btnReturn.gameObject.SetActive(enable);
        }
    }

    public bool IsInited()
    {
        return _inited;
    }

    /// <summary>
    /// Runs once, guarded by _inited. It ends with DeActive, so every view starts hidden unless Active
    /// is showing it (a view first woken by being opened), and then moves to its own Z depth.
    /// </summary>
    protected virtual void Init()
    {
        if (_inited)
        {
            return;
        }

        if (IsShowBackground() && UIManager.Instance.uiBackground)
        {
            _background = Instantiate(UIManager.Instance.uiBackground) as GameObject;
            _background.transform.parent = transform;
            // The background sits 10 units along z from the view's own widgets.
            _background.transform.localPosition = new Vector3(0, 0, 10);
        }

        _tweenScale = TweenAlpha.Begin<TweenScale>(gameObject, AnimationTime);
        _tweenScale.animationCurve = MyCurve;
        _tweenScale.from = ScaleBeginSize;
        _tweenScale.to = ScaleEndSize;
        _tweenScale.steeperCurves = true;
        _tweenScale.onFinished = OnAnimationFinish;

        // Kept disabled so the tween does not run until DoAnimation resets and plays it.
        _tweenScale.enabled = false;

        if (btnReturn)
        {
            btnReturn.SetBtnCallback(0, ReturnView);
        }
        if (btnClose)
        {
            btnClose.SetBtnCallback(0, CloseView);
        }

        _inited = true;
        if (!_isActive)
        {
            DeActive();
        }
        transform.localPosition = new Vector3(0, 0, ZPos);
    }

    public virtual void OnActiveAnimatinStart()
    {
    }

    public virtual void OnActiveAnimationFinish()
    {
    }

    public void InitAndAddToViewManager()
    {
        UIManager.Instance.AddView(this);
        if (!IsInited())
        {
            RefreshAnchors();
            Init();
        }
    }

    private void RefreshAnchors()
    {
        // Passing true includes inactive children; each anchor is placed once for the UI camera
        // and then disabled unless the subclass asks for continuous updates.
        _anchors = gameObject.GetComponentsInChildren<UIAnchor>(true);
        if (_anchors != null)
        {
            foreach (UIAnchor anchor in _anchors)
            {
                anchor.Refresh(UIManager.Instance.uiCamera);
                if (!NeedAnchorUpdate())
                {
                    anchor.enabled = false;
                }
            }
        }
    }

    public virtual bool IsShowBackground()
    {
        return true;
    }

    public virtual float ZPos
    {
        get { return -50.0f; }
    }

    public virtual void Active(bool bSwitchView = true)
    {
        // _isActive is set before Init, so a first Init started from here skips its closing
        // DeActive.
        _isActive = true;
        RegisterLister();

        // The interface view, unless it is an attack variant, reactivates its whole hierarchy;
        // other views activate only their own object.
        if (this == Level.Instance.interfaceView && !(this is AttackViewInterfaceBase))
        {
            gameObject.SetActiveRecursively(true);
        }
        else
        {
            gameObject.SetActive(true);
        }

        if (!_inited)
        {
            Init();
        }

        if (bSwitchView)
        {
            UIManager.Instance.Switch2View(this);
        }

        if (IsShowBackground())
        {
            FadeInBackground();
        }
        else if (_background != null)
        {
            _background.gameObject.SetActive(true);
        }

        EnableReturn(UIManager.Instance.NeedReturn());
    }

    protected virtual void FadeInBackground()
    {
        if (_background == null)
        {
            return;
        }

        _background.SetActive(true);

        // The dim layer fades from 0 to 0.8 alpha in 0.15 s, a little faster than the 0.2 s scale
        // tween.
        const float smallTime = 0.15f;
        TweenAlpha tf = TweenAlpha.Begin<TweenAlpha>(_background.gameObject, smallTime);
        tf.style = UITweener.Style.Once;
        tf.from = 0;
        tf.to = 0.8f;
    }

    public virtual void DeActive()
    {
        _isActive = false;
        UnRegisterLister();
        gameObject.SetActive(false);
    }

    protected virtual bool EnableShowHideAnimation
    {
        get
        {
            // Show and hide animations are off whenever UIManager reports a return path.
            return !UIManager.Instance.NeedReturn();
        }
    }

    public virtual void ActiveAnim(bool bSwitchView = true, bool immediate = false, bool isReturn = false)
    {
        _needSwitchView = bSwitchView;
        _animType = AnimType.Active;
        // Visibility is captured before Active, so the grow animation plays only for a view that
        // was hidden; a view already on screen just refreshes and snaps in.
        bool visible = this.gameObject.activeSelf;
        Active(bSwitchView);
        RefreshView();
        // Unity cannot start a coroutine on an inactive object, so this is checked after Active
        // and RefreshView.
        if (gameObject.activeSelf)
        {
            StartCoroutine(DelayActive(!visible && !immediate && EnableShowHideAnimation && !isReturn));
        }
    }

    protected virtual void DoAnimation()
    {
        transform.localPosition = new Vector3(0, 0, ZPos);

        _tweenScale.Reset();
        _tweenScale.Play(true);

        OnActiveAnimatinStart();
    }

    protected virtual IEnumerator DelayActive(bool isPlayAnimation)
    {
        // The view is parked 2000 units below for three end-of-frame waits, then either animated
        // or moved to its place.
        transform.localPosition = new Vector3(0, -2000, ZPos);
        int i = 3;
        while (i > 0)
        {
            i--;
            yield return new WaitForEndOfFrame();
        }

        if (isPlayAnimation)
        {
            DoAnimation();
        }
        else
        {
            transform.localPosition = new Vector3(0, 0, ZPos);
        }
    }

    protected virtual IEnumerator DeActiveLater()
    {
        // Waits four end-of-frame steps and then hides without any reverse tween.
        int i = 4;
        while (i > 0)
        {
            yield return new WaitForEndOfFrame();
            i--;
        }

        DeActive();
    }

    public virtual void DeActiveAnim()
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(DeActiveLater());
        }
    }

    private void OnAnimationFinish(UITweener tween)
    {
        if (_animType == AnimType.Active)
        {
            _animType = AnimType.None;
            OnActiveAnimationFinish();
        }
        else if (_animType == AnimType.DeActive)
        {
            _animType = AnimType.None;
            DeActive();
        }
    }

    public virtual void Run()
    {
        if (IsActive())
        {
            OnUpdate();
        }
    }

    protected virtual void OnUpdate()
    {
    }

    protected virtual void RegisterLister()
    {
    }

    protected virtual void UnRegisterLister()
    {
    }

    public virtual void RefreshView()
    {
    }

    protected virtual void ReturnView(int idx = 0)
    {
        UIManager.Instance.ReturnView();
    }

    protected virtual void CloseView(int idx = 0)
    {
        QuestGotoHelp.HideArrow();
        // With a non-attack interface view, closing navigates back to it through UIManager; during
        // an attack interface the view just hides itself.
        if (!(Level.Instance.interfaceView is AttackViewInterfaceBase))
        {
            UIManager.Instance.GotoView(Level.Instance.interfaceView, false);
        }
        else
        {
            DeActiveAnim();
        }
    }
}

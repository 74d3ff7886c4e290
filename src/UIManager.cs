using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The views of a scene: each ViewBase registers itself here in Awake and is found by its type.
/// One view is current; a view entered from another (not the main HUD) remembers it, so ReturnView
/// goes back step by step, while GotoView starts again from the view it opens. The main HUD stays
/// shown under the other views.
/// </summary>
public class UIManager : MonoBehaviour
{
    //界面摄像机
    public Camera uiCamera;
    //界面背景 (每个界面后面的半透明遮罩)
    public GameObject uiBackground;

    private static UIManager _instance;

    private readonly List<ViewBase> _views = new List<ViewBase>();
    private readonly List<ViewBase> _returnStack = new List<ViewBase>();
    private ViewBase _curView;

    /// <summary>
    /// The scene's UIManager, or a new one when the scene has none.
    /// </summary>
    public static UIManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(UIManager)) as UIManager;
                if (_instance == null)
                {
                    _instance = new GameObject("__UIManager").AddComponent<UIManager>();
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        if (uiCamera == null)
        {
            UICamera camera = FindObjectOfType(typeof(UICamera)) as UICamera;
            if (camera != null)
            {
                uiCamera = camera.GetComponent<Camera>();
            }
        }
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    /// <summary>
    /// Runs each view's frame; a view updates only while it is shown.
    /// </summary>
    void Update()
    {
        foreach (ViewBase view in _views.ToArray())
        {
            if (view != null)
            {
                view.Run();
            }
        }
    }

    public void AddView(ViewBase view)
    {
        if (!_views.Contains(view))
        {
            _views.Add(view);
        }
    }

    /// <summary>
    /// The view of exactly this type, or else the first view deriving from it.
    /// </summary>
    public ViewBase GetViewByType(Type type)
    {
        ViewBase found = null;
        foreach (ViewBase view in _views)
        {
            if (view == null)
            {
                continue;
            }
            if (view.GetType() == type)
            {
                return view;
            }
            if (found == null && type.IsInstanceOfType(view))
            {
                found = view;
            }
        }
        return found;
    }

    /// <summary>
    /// Opens the view over the current one; ReturnView comes back.
    /// </summary>
    public void EnterView(Type type)
    {
        ViewBase view = GetViewByType(type);
        if (view != null)
        {
            view.ActiveAnim();
        }
    }

    public void GotoView(Type type, bool immediate = false)
    {
        ViewBase view = GetViewByType(type);
        if (view != null)
        {
            GotoView(view, immediate);
        }
    }

    /// <summary>
    /// Closes every other view but the main HUD and opens this one, with nothing to return to.
    /// </summary>
    public void GotoView(ViewBase view, bool immediate = false)
    {
        foreach (ViewBase stacked in _returnStack)
        {
            if (stacked != null && stacked != view && !stacked.IsMain())
            {
                stacked.DeActive();
            }
        }
        _returnStack.Clear();
        if (_curView != null && _curView != view && !_curView.IsMain())
        {
            _curView.DeActive();
        }
        _curView = null;
        view.ActiveAnim(true, immediate);
    }

    /// <summary>
    /// Called by a view that becomes current. The view it replaces is hidden and remembered, unless
    /// it is the main HUD; a main view clears what was remembered.
    /// </summary>
    public void Switch2View(ViewBase view)
    {
        if (_curView == view)
        {
            return;
        }
        if (view.IsMain())
        {
            foreach (ViewBase stacked in _returnStack)
            {
                if (stacked != null && !stacked.IsMain())
                {
                    stacked.DeActive();
                }
            }
            _returnStack.Clear();
            if (_curView != null && !_curView.IsMain())
            {
                _curView.DeActive();
            }
        }
        else if (_curView != null && !_curView.IsMain())
        {
            _returnStack.Add(_curView);
            _curView.DeActive();
        }
        _curView = view;
    }

    public bool NeedReturn()
    {
        return _returnStack.Count > 0;
    }

    /// <summary>
    /// Hides the current view and shows the one it was entered from; with none left, the main HUD.
    /// </summary>
    public void ReturnView()
    {
        if (_curView != null && !_curView.IsMain())
        {
            _curView.DeActive();
        }
        _curView = null;

        while (_returnStack.Count > 0)
        {
            ViewBase previous = _returnStack[_returnStack.Count - 1];
            _returnStack.RemoveAt(_returnStack.Count - 1);
            if (previous != null)
            {
                previous.ActiveAnim(true, false, true);
                return;
            }
        }

        if (Level.Instance != null && Level.Instance.interfaceView != null)
        {
            GotoView(Level.Instance.interfaceView);
        }
    }

    /// <summary>
    /// Forgets the scene's views before it is unloaded.
    /// </summary>
    public void CleanViews()
    {
        _views.Clear();
        _returnStack.Clear();
        _curView = null;
    }
}

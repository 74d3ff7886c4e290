/*
 * Lazily created singleton that drives the scene-change loading screen through the registered
 * ViewLoading and a separately instantiated spinner prefab. StartUnLoading plays the unload
 * animation, then runs a coroutine that frees assets and loads the ui_loading scene.
 * IsUnLoadComplete and IsLoadingComplete report the view's animation state, or true when no view
 * is registered. Static helpers reset UI and session state, send the quit message and return home
 * on restart or account change.
 */
using System;
using System.Collections;
using Message;
using UnityEngine;

class LoadManager
{
    /// <summary>
    /// Double-checked locking: the volatile field lets the unlocked first check see only a fully
    /// constructed instance.
    /// </summary>
    private static volatile LoadManager _instance;
    private static readonly object Lock = new object();
    // 进度条对象
    private ViewLoading _viewLoading;
    private GameObject _loadingAnim;//等待动画对象

    private LoadManager()
    {
    }

    public static LoadManager Instance
    {
        get
        {
            if (_instance == null)
                lock (Lock)
                    if (_instance == null)
                        _instance = new LoadManager();
            return _instance;
        }
    }

    /// <summary>
    /// Set by ViewLoading.Awake; the checks below use Unity's object-to-bool conversion, so a
    /// destroyed view counts as absent.
    /// </summary>
    public ViewLoading viewLoading
    {
        set { _viewLoading = value; }
        get { return _viewLoading; }
    }

    public bool IsLoadingScreenShown()
    {
        return _viewLoading != null && _viewLoading.IsLoadingScreenShown();
    }

    public GameObject LoadingAnim
    {
        get
        {
            // The prefab is loaded and instantiated on first use and kept; if the resource is
            // missing, null is returned and the play and stop calls do nothing.
            if (_loadingAnim == null)
            {
                var prefab = Resources.Load("ui/anim/loadingAnimatedSprite") as GameObject;
                if (prefab)
                {
                    _loadingAnim = UnityEngine.Object.Instantiate(prefab) as GameObject;
                }
            }
            return _loadingAnim;
        }
    }

    public void PlayLoadingAnim()
    {
        if(LoadingAnim == null)
        {
            return;
        }

        LoadingAnim.gameObject.SetActive(true);
        // Reparented under the UI camera on each play, at z -150 in front of it with unit scale.
        LoadingAnim.transform.parent = UIManager.Instance.uiCamera.transform;
        LoadingAnim.transform.localPosition = new Vector3(0, 0, -150);
        LoadingAnim.transform.localScale = Vector3.one;
    }


    public void StopLoadingAnim()
    {
        if (LoadingAnim == null)
        {
            return;
        }

        LoadingAnim.gameObject.SetActive(false);
    }

    public void StartLoading()
    {
        if (viewLoading)
        {       
            viewLoading.Load();
        }
    }

    public bool IsLoadingComplete()
    {       
        if (viewLoading)
        {
            return viewLoading.IsLoadComplete();
        }

        return true;
    }

    public void StartUnLoading()
    {        
        Level.Instance.StopAllCoroutines();
        if (viewLoading)
        {
            AudioManager.Instance.PlayClip("sfx_loading", AudioManager.AudioType.sfx, false, false);
            viewLoading.UnLoad();
            viewLoading.StopAllCoroutines();
            // The wait runs on the ViewLoading, whose coroutines were just stopped so no earlier
            // wait overlaps; without a view, assets are freed and the scene loaded at once.
            viewLoading.StartCoroutine(WaitUnLoad());
        }
        else
        {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            Application.LoadLevel("ui_loading");
        }
    }


    public void StartRelogin()
    {
        Debug.Log("LoadManager StartRelogin!");
        PlatformManager.Instance.GetCurrentPlatform().NeedRelogin = false;        
        // viewLoading is used without a null check here, so a loading screen must already be
        // registered.
        viewLoading.StopAllCoroutines();        
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        Application.LoadLevel("ui_platform");
    }

    #region 切换账号和重启游戏
    static public void RestartGame()
    {
        CleanWhenChangeAccount();
        // 正常处理退出前的逻辑        
        if (MapDataCollection.PlayerId != 0)
        {
            // A nonzero PlayerId means a player is in session, so the quit message is sent before
            // the UI state is cleared.
            CgPlayerQuit msg = new CgPlayerQuit(MapDataCollection.PlayerId);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
        }

        ViewMsgCenter.SetAllClean();
        ViewEnemyRaid.newChallengeLog = 0; //挑战日志的new标识
        ViewItemBag.NewItemData.Clear();
        
        // 回到登陆界面
        Level.OnBackHome(true);
    }

    static public void ChangeAccountAndRestartGame(string email, long pgid)
    {
        // On this one platform type the platform object's stored login info is cleared first; the
        // cast expects the current platform object to be that class.
        if(PlatformManager.CurrentPlatform == PlatformManager.PlatformTypeDefine.LaohuIOS)
        {
            var platform = PlatformManager.Instance.GetCurrentPlatform() as PlatformLaohuIOS;
            platform.CleanLaohuLoginInfo(false);
        }

        LoginHelper.UserLoginData.IsUsingEvlevexAccount = true;
        // The new account is stored and the old player's clan data reset before the restart, so
        // the return home starts from the new account.
        LoginHelper.Instance.StoreAccountInfo(email, pgid, true);
        Level.Instance.PlayerRole.ClanManager.Reset();
        Level.Instance.PlayerRole.ClanManager.CleanDonatedSoldiers();
        RestartGame();
    }

    static private void CleanWhenChangeAccount()
    {
        ViewMsgCenter.SetAllClean();
    }
    #endregion

    public bool IsUnLoadComplete()
    {
        if (viewLoading)
        {
            return viewLoading.IsUnloadComplete();
        }

        return true;
    }


    public void EndLoading()
    {
        if (viewLoading)
        {
            viewLoading.Close();
        }
    }

    public void SetLoadingProcess(float value)
    {
        if (viewLoading)
        {
            viewLoading.SetProcess(value);
        }
    }

    public IEnumerator WaitUnLoad()
    {
        // Waits 1 second for the unload animation, frees unused assets and forces a collection,
        // then shows the spinner and hint and waits 0.1 second before the level load.
        yield return new WaitForSeconds(1.0f);

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        if (viewLoading)
        {
            viewLoading.Loading();
        }
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("ui_loading");
    }
}

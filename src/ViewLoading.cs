/*
 * Loading screen that persists across scenes and registers itself with LoadManager; a later copy
 * destroys its own root in Awake, so one instance stays. The Load and UnLoad clips play on demand,
 * and IsLoadComplete and IsUnloadComplete report that the clip has stopped. Loading shows the
 * spinner, a random hint and optionally the version line during the wait; Close hides the root.
 */
using System;
using UnityEngine;

/// <summary>
/// popup界面的切换
/// </summary>
[AddComponentMenu("UI/MessageBox/ViewLoading")]
class ViewLoading : MonoBehaviour
{
    /// <summary>
    /// Hint keys run HINT_LOADING_1 to HINT_LOADING_51: Random.Range with ints excludes the upper
    /// bound, so Range(1, 52) yields 1 to 51.
    /// </summary>
    private const int k_hint_max = 51;
	public UIRoot uiRoot;   
    public UICamera uiCamera;
    public tk2dAnimatedSprite loadingAnim;
    public UILabel hint;
    public Animation load;
    public UISprite bg;
    public Transform TransAdjuster;             //作为整个bg的缩放锚点
	public UILabel LabelVersionNum; 
    private float OriginSize = 100f;    
    private float StandardWidth = 960f;

	// Use this for initialization
	void Awake()
    {
        // 只有这里会被执行，外部残留的UIRoot等会被删除
        if (LoadManager.Instance.viewLoading !=  null)
        {
            GameObject.Destroy(uiRoot.gameObject);
            return;
        }
        // 为地什么不放PreLoad里？放这里的原因是，防止上一个场景的动画被迫中断。
        load.Play("Loading");

        // 关闭进度条
		this.hint.transform.parent.gameObject.SetActive(false);
        LabelVersionNum.gameObject.SetActive(false);
        DontDestroyOnLoad(uiRoot);
        LoadManager.Instance.viewLoading = this;

        // The adjuster's original x scale is multiplied per axis; an adjusted width of 1200 gives
        // 1200 / 960 = 1.25 wide and 1 high, while pad ratios give 1.07 by 1.2.
        OriginSize = TransAdjuster.localScale.x;
		float wn =  ConfigManager.ScreenAdjustedWidth  > StandardWidth ? ConfigManager.ScreenAdjustedWidth / StandardWidth : 1.0f;
		float hn = 1.0f;
		if(UIRoot.IsPadRatios)
		{
			wn = 1.07f ;
			hn = 1.2f;
		}
		TransAdjuster.localScale = new Vector3(wn * OriginSize,hn * OriginSize,OriginSize);
    }

	void Start()
    {
        // 开启提示文字
		this.hint.transform.parent.gameObject.SetActive(true);
        hint.text = Localization.instance.Get("HINT_LOADING_" + UnityEngine.Random.Range(1, k_hint_max + 1));

        CheckShowVersionNumber();
	}

    public void UnLoad()
    {
		this.uiRoot.gameObject.SetActive(true);
        loadingAnim.gameObject.SetActive(false);
        hint.transform.parent.gameObject.SetActive(false);
        LabelVersionNum.gameObject.SetActive(false);
        LabelVersionNum.gameObject.SetActive(false);
        //播放裂开动画        
        load.Stop("UnLoad");
        load.Play("UnLoad");
    }

    public bool IsUnloadComplete()
    {
        return !load.IsPlaying("UnLoad");
    }

    public void Load()
    {
		this.uiRoot.gameObject.SetActive(true);
        loadingAnim.gameObject.SetActive(false);
        hint.transform.parent.gameObject.SetActive(false);
        LabelVersionNum.gameObject.SetActive(false);
        //播放裂开动画        
        load.Stop("Load");
        load.Play("Load");
    }

    public void Loading()
    {
        loadingAnim.gameObject.SetActive(true);
        // 开启提示
        hint.transform.parent.gameObject.SetActive(true);
        hint.text = Localization.instance.Get("HINT_LOADING_" + UnityEngine.Random.Range(1, k_hint_max + 1).ToString());

        CheckShowVersionNumber();
    }

    private void CheckShowVersionNumber()
    {
        if (ConfigManager.ShowVersionNumber)
        {
            LabelVersionNum.gameObject.SetActive(true);
            LabelVersionNum.text = ConfigManager.DevVersion + "\n" + ConfigManager.Instance.ServerType;
        }
    }

    public bool IsLoadComplete()
    {        
        // 这个接口在没有这个动画的界面不能被调用，否则log error
        bool result = load.IsPlaying("Load");            
        return !result;
    }
    
    public bool IsLoadingScreenShown()
    {
        // An active root means shown; a destroyed root counts as not shown.
        return uiRoot != null && uiRoot.gameObject.activeSelf;
    }

    public void Close()
    {
        uiRoot.gameObject.SetActive(false);
    }

    public void SetProcess(float sliderValue)
    {
    }
}

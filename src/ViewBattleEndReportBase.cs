/*
 * Shared base for the end-of-battle result views: holds the common widgets, keeps the view at a
 * fixed depth without the shared background, and supplies the bounce-in scale tween that reveals
 * bonus labels.
 */
using UnityEngine;

class ViewBattleEndReportBase : ViewBase
{
    public ItemButton btnContinue;
    public UILabel title;
    public PanelTroopDropedSlotList dropedTroopList;
    public Transform vipDecsRoot;
    public UILabel vipContent;
    public UISprite CurrHero;
    public override float ZPos
    {
        get
        {
            return -10.0f;
        }
    }

    protected override bool NeedAnchorUpdate()
    {
        return true;
    }

    protected override void Init()
    {
        base.Init();
        btnContinue.SetBtnCallback(0, OnContinue);
    }

    public override bool IsShowBackground()
    {
        return false;
    }

    protected virtual void OnContinue(int idx)
    {

    }

    public override void RefreshView()
    {
        base.RefreshView();
    }

    /// <summary>
    /// Activates root and starts a one-shot bounce-in scale from 220 down to 25 over duration.
    /// onFinished is cleared so callers can attach their own callback to the returned tween.
    /// </summary>
    protected TweenScale AttachBonusAnimation(GameObject root, float duration)
    {
        root.SetActive(true);
        TweenScale tween = null;
        tween = UITweener.Begin<TweenScale>(root, duration);
        tween.from = new Vector3(220.0f, 220.0f, 1.0f);
        tween.to = new Vector3(25.0f, 25.0f, 1.0f);
        tween.style = UITweener.Style.Once;
        tween.method = UITweener.Method.BounceIn;
        tween.onFinished = null;

        return tween;
    }
}

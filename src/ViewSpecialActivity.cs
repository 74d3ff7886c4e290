/*
 * Shows a popup for the time-limited activity held in SpecialActivity.Instance, with its
 * description and a countdown, and lets the player claim it or jump to the treasure store.
 * RefreshView and OnUpdate both close the view once the remaining seconds reach zero. While the
 * listener is registered, activity messages close the view when the activity is removed or a claim
 * succeeds, refresh it on an update, and show a notice when a claim fails.
 */
using AutoGenerate.Type;
using UnityEngine;


[AddComponentMenu("UI/Views/ViewSpecialActivity")]
class ViewSpecialActivity : ViewBase
{
    public ItemButton btnClaim;
    public ItemButton btnGoto;
    public UILabel Timeleft;
    public UILabel Desc;
    public UILabel Deadline;

    public override float ZPos
    {
        get
        {
            return -100;
        }
    }
    protected override void Init()
    {
        base.Init();
        btnClaim.SetBtnCallback(0, OnClaimClicked);
        btnGoto.SetBtnCallback(0, OnGotoClicked);
        btnClose.SetBtnCallback(0, CloseView);
    }

    void OnGotoClicked(int idx)
    {
        // Closes this popup first, then opens the store page on the Treasure type.
        CloseView(0);
        //purchase panel
        ViewStoreBuilding view = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
        if (view != null)
        {
            view.SetStoreType(ViewStore.StoreType.Treasure);
            view.ActiveAnim(true, false, false);
        }
    }

    void OnClaimClicked(int idx)
    {
        SpecialActivity specialActivity = SpecialActivity.Instance;
        // Claiming needs an existing and available activity. When it cannot be claimed yet a
        // notice is shown, and the claim result arrives later through OnSpecialMsg.
        if (specialActivity != null && specialActivity.IsAvalible)
        {
            if (specialActivity.CanClaim)
            {
                specialActivity.Claim();
            }
            else
            {
                MessageBoxManager.Instance.OpenMessageBoxServerNotice(LeLocalization.Dynamic.Get("AD_UNFINISHED"));
            }
        }
    }

    public void OpenView()
    {
        ActiveAnim();
    }

    public override void RefreshView()
    {
        base.RefreshView();

        SpecialActivity specialActivity = SpecialActivity.Instance;
        // Requires SpecialActivity.Instance to be set, because this reads it without a null check.
        long remain =  specialActivity.GetRemainSeconds();
        if (remain > 0)
        {
            btnClaim.SetLabelText(Localization.instance.Get("ACHIEVEMENT_INTERFACE_CLAIM"));
            // The deadline label is cleared; the countdown lives in Timeleft, which OnUpdate
            // rewrites each frame.
            Deadline.text = string.Empty;
            Desc.text = SpecialActivity.Instance.GetDescString();
            btnGoto.SetLabelText(LeLocalization.Dynamic.Get("AD_GOTO"));
        }
        else
        {
            // An activity that has already expired closes the view instead of showing it.
            CloseView(0);
        }
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        long remain = SpecialActivity.Instance.GetRemainSeconds();
        if (remain > 0)
        {
            Timeleft.text = SpecialActivity.GetRemainTimeStr(remain);
        }
        else
        {
            CloseView(0);
        }
    }


    protected override void RegisterLister()
    {
        base.RegisterLister();
        // Listens on the SpecialActivity channel; UnRegisterLister removes the same handler.
        MsgCenter.GUICenter.AddListener(OnSpecialMsg, MsgInternalDefine.SpecialActivity);
    }

    void OnSpecialMsg(MsgBase note)
    {
        MsgSpecialActivity specialActivityNote = note as MsgSpecialActivity;

       if (specialActivityNote == null)
        {
            return;
        }
        switch (specialActivityNote.msgType)
        {
            case SpecialActivityDefine.Removed:
                CloseView(0);
                break;
            case SpecialActivityDefine.Updated:
                RefreshView();
                break;
            case SpecialActivityDefine.ClaimSuccess:
                CloseView(0);
                break;
            case SpecialActivityDefine.ClaimFailed:
                MessageBoxManager.Instance.OpenMessageBoxServerNotice(LeLocalization.Dynamic.Get("AD_CLAME_FAILED"));
                break;
            default:
                break;
        }
    }

    protected override void UnRegisterLister()
    {
        base.UnRegisterLister();
        MsgCenter.GUICenter.RemoveListener(OnSpecialMsg, MsgInternalDefine.SpecialActivity);
    }

    protected override void CloseView(int idx)
    {
        DeActiveAnim();
    }
}

/*
 * Shows the player's own profile window: name, level, experience with a progress slider, and an
 * achievement list. RefreshView updates the achievement list and the profile fields. While the
 * listener is registered, an onChangePlayerInfo UI message updates only the profile fields.
 */
using UnityEngine;
using AutoGenerate.Type;

[AddComponentMenu("UI/Views/ViewPlayerInfo")]
class ViewPlayerInfo : ViewBase
{
    public ItemButton btnChangeName;

    public UILabel LabelLevel;
    public UILabel LabelExp;
    public UISlider SliderExp;
    public UILabel LabelName;

    public PanelAchievementList panelAchievementList;

    private bool _canChangeName;

    protected override void Init()
    {
        // Registers the tip events before wiring the rename button, whose click is enabled from
        // _canChangeName.
        base.Init();
        RegiestTipEvent();

        btnChangeName.SetBtnCallback(0, ChangeName);
        btnChangeName.SetClickEnable(_canChangeName);
    }

    private void ChangeName(int idx)
    {
        LoginManager.Instance.OpenChangeNameView();
    }

    public void OpenView()
    {
        // The rename button is hidden on every opening, before the open animation starts.
        btnChangeName.gameObject.SetActive(false);
        ActiveAnim(true, false,false);
    }

    public override void RefreshView()
    {
        base.RefreshView();
        panelAchievementList.Active();
        panelAchievementList.RefreshItemsByData();
        RefreshPlayerInfo();
    }

    private void RefreshPlayerInfo()
    {
        LabelName.text = Level.Instance.PlayerRole.NickName;
        LabelLevel.text = Level.Instance.PlayerRole.PlayerLevel.ToString();
        LabelExp.text = string.Format("{0}/{1}", 
            Level.Instance.PlayerRole.PlayerExp,
            Level.Instance.PlayerRole.PlayerCurMaxExp);
        // Multiplying by 1.0f makes the division floating point, and the ratio is clamped to 0..1.
        // Example: 150/200 gives 0.75, and 250/200 is clamped to 1.
        SliderExp.sliderValue =
            Mathf.Clamp(Level.Instance.PlayerRole.PlayerExp/
                        (Level.Instance.PlayerRole.PlayerCurMaxExp*1.0f), 0, 1);
    }

    protected override void RegisterLister()
    {
        MsgCenter.GUICenter.AddListener(OnUIMsg, MsgInternalDefine.UI);
    }

    protected override void UnRegisterLister()
    {
        MsgCenter.GUICenter.RemoveListener(OnUIMsg, MsgInternalDefine.UI);
    }

    private void OnUIMsg(MsgBase msg)
    {
        if (this == null)
        {
            return;
        }
        var m = msg as MsgUI;
        if (m != null)
        {
            switch (m.msgType)
            {
                case MsgUIDefine.onChangePlayerInfo:
                    RefreshPlayerInfo();
                    break;

            }
        }
    }

    /// <summary>
    /// Gives the rename and close buttons an EventButton each and registers their tip types;
    /// unassigned buttons are skipped.
    /// </summary>
    void RegiestTipEvent()
    {
        EventButton tipButton = null;
        if (btnChangeName != null)
        {
            tipButton = GetBtnComponent(btnChangeName);
            tipButton.RegiestTipEvent(TipButtonType.BtnChangeName);
        }
     if (btnClose!=null)
     {
         tipButton = GetBtnComponent(btnClose);
         tipButton.RegiestTipEvent(TipButtonType.BtnPlayerInfoClose);
     }
    }

    /// <summary>
    /// Returns the button's EventButton, adding one to its game object when it has none.
    /// </summary>
    protected EventButton GetBtnComponent(ItemButton btn)
    {
        var comp = btn.GetComponent<EventButton>();
        if (comp == null)
        {
            comp = btn.gameObject.AddComponent<EventButton>();
        }
        return comp;
    }

    /// <summary>
    /// Locking disables the achievement list's draggable panel and unlocking enables it; nothing
    /// happens if the list or its draggable panel is missing.
    /// </summary>
    public void EventLockDrag(bool islock)
    {
        if (panelAchievementList!=null)
        {
            var cDP = panelAchievementList.GetComponent<UIDraggablePanel>();
            if (cDP!=null)
            {
                cDP.enabled = !islock;
            }
        }
    }

    /// <summary>
    /// The achievement list's UI panel is off during the open animation and back on when it
    /// finishes.
    /// </summary>
    public override void OnActiveAnimatinStart()
    {
        base.OnActiveAnimatinStart();
        panelAchievementList.EnableUiPanel(false);
    }

    public override void OnActiveAnimationFinish()
    {
        base.OnActiveAnimationFinish();
        panelAchievementList.EnableUiPanel(true);
    }
}

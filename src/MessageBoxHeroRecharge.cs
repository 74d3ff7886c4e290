using UnityEngine;
[AddComponentMenu("UI/MessageBox/MessageBoxHeroRecharge")]
class MessageBoxHeroRecharge : MessageBoxBase
{
    public UILabel title;
    public UILabel message;
    public UILabel costOne;
    public UILabel costAll;
    public ItemButton btnOne;
    public ItemButton btnAll;
    public ItemButton btnCancel;

    private HeroBase _hero;
    private int _skillIdx;

    protected override void Init()
    {
        base.Init();
        btnCancel.SetBtnCallback(0, OnClose);
    }

    public override float ZPos
    {
        get
        {
            return -200f;
        }
    }

    private void OnClose(int idx)
    {
        _hero = null;
        DeActiveAnim();
    }

    /// <summary>
    /// Seconds to cut so that count more charges of the skill slot are ready: what is left of the
    /// running recharge plus one full period for each further charge. The count is capped at the
    /// charges missing, so a count of the missing charges gives the total time left.
    /// </summary>
    public static float GetHeroRechargeTimeLeft(HeroBase hero, int skillIdx, int count)
    {
        int missing = hero.GetBufferedSkillMaxvAilableCount(skillIdx) - hero.GetSkillAvailableCount(skillIdx);
        if (missing <= 0 || count <= 0)
        {
            return 0;
        }
        count = Mathf.Min(count, missing);
        return hero.GetSkillCollDownLeftTimes(skillIdx) + (count - 1) * hero.GetSkillRechargeTime(skillIdx);
    }

    /// <summary>
    /// Offers to recharge one charge or every missing charge for crystals. The delegate gets the
    /// number of charges to recharge.
    /// </summary>
    public void Open(HeroBase hero, int skillIdx, ItemButton.OnButtonIdxPressedDelegate del)
    {
        ActiveAnim(false, true, false);

        _hero = hero;
        _skillIdx = skillIdx;
        _submitDel = del;

        title.text = Localization.instance.Get("SKILL_RECHARGE");
        message.text = Localization.instance.Get("SKILL_RECHARGE_DESC");
        Refresh();
    }

    /// <summary>
    /// The prices follow the running timer, so they are worked out again every frame.
    /// </summary>
    private void Refresh()
    {
        int missing = _hero.GetBufferedSkillMaxvAilableCount(_skillIdx) - _hero.GetSkillAvailableCount(_skillIdx);
        if (missing <= 0)
        {
            OnClose(0);
            return;
        }
        costOne.text = ResourceManager.NeedCostCrystal2Speed(GetHeroRechargeTimeLeft(_hero, _skillIdx, 1)).ToString();
        costAll.text = ResourceManager.NeedCostCrystal2Speed(GetHeroRechargeTimeLeft(_hero, _skillIdx, missing)).ToString();
        btnOne.SetBtnCallback(1, OnSubmit);
        btnAll.SetBtnCallback(missing, OnSubmit);
    }

    void Update()
    {
        if (IsActive() && _hero != null)
        {
            Refresh();
        }
    }

    public override void Close()
    {
        OnClose(0);
    }

    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.HeroRecharge; }
    }
}

/*
 * Shows a list of one hero's skills. OpenView stores the hero and always plays the open animation.
 * RefreshView puts the hero's localized name into the title and fills the skill list from the
 * hero.
 */
using UnityEngine;

[AddComponentMenu("UI/Views/ViewHeroSkillInfo")]
internal class ViewHeroSkillInfo : ViewBase
{
    public UILabel					viewTitle;
    public PanelHeroSkillInfoList	skillInfoList;
    private HeroBase				_selHero;

    public override float ZPos
    {
        get {return -100;}
    }

    public override bool IsShowBackground()
    {
        return !ItemAdjusterBase.Is3and2Resolution();
    }

    protected override void Init()
    {
        base.Init();
    }

    public void OpenView(HeroBase hero)
    {
        _selHero = hero;
        ActiveAnim(true);
    }

    public override void RefreshView()
    {
        base.RefreshView();
        if(_selHero == null)
            return;

        // The "&b&" symbol in the localized title is replaced with the hero's localized name.
        viewTitle.text = UtilityEx.TranTextBySymbol(Localization.instance.Get("HERO_SKILLS_TITLE"),"&b&",Localization.instance.Get("HERO_NAME_"+_selHero.HeroName.ToString()));
        skillInfoList.RefreshItemsByData(_selHero);
    }
}

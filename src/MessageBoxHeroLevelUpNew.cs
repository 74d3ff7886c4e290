/*
 * A level-up notice with one button. Open fills the labels from the hero and the level before the
 * level up, and stores the close delegate. Init wires OK straight to the base OnSubmit with 0, and
 * Close also goes through OnSubmit, so the delegate runs on both paths.
 */
using UnityEngine;
[AddComponentMenu("UI/MessageBox/MessageBoxHeroLevelUpNew")]
class MessageBoxHeroLevelUpNew : MessageBoxBase
{
    public UILabel title;
    public UILabel heroName;
    public UILabel lastLevel;
    public UILabel curLevel;
    public UILabel hp;
    public UILabel dps;
    public UISprite heroIcon;
    public ItemButton btnOk;

    protected override void Init()
    {
        base.Init();
        btnOk.SetBtnCallback(0, OnSubmit);
    }

    public override float ZPos
    {
        get
        {
            return -200f;
        }
    }

    /// <summary>
    /// Shows the hero's level before and after the level up. The close delegate runs when the
    /// player confirms, after the box starts closing.
    /// </summary>
    public void Open(HeroBase heroInfo, ItemButton.OnButtonIdxPressedDelegate onClose, int lastLevel)
    {
        ActiveAnim(false, true, false);

        // The hero name text serves as the icon sprite name and, after HERO_NAME_, as the
        // localization key.
        string name = heroInfo.HeroName.ToString();
        title.text = Localization.instance.Get("HERO_LEVEL_UP");
        heroName.text = Localization.instance.Get("HERO_NAME_" + name);
        heroIcon.spriteName = name;
        this.lastLevel.text = lastLevel.ToString();
        curLevel.text = heroInfo.HeroLevel.ToString();
        // HP and DPS are rounded up, so 99.2 shows as 100.
        hp.text = Mathf.CeilToInt(heroInfo.CurrentMaxHP).ToString();
        dps.text = Mathf.CeilToInt(heroInfo.Dps).ToString();

        _submitDel = onClose;
    }

    public override void Close()
    {
        OnSubmit(0);
    }

    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.HeroLevelUpNew; }
    }
}

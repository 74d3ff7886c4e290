/*
 * Shows a hero's XP, HP and skills next to one bag item, and lets the player use the item one at a
 * time. OpenView stores the hero and item id and, when opening from inactive, records the hero's
 * level. RefreshView fills both panels. OnUpdate redraws the hero panel and opens a level-up
 * message box whenever the level differs from the recorded one. A UI listener, added and removed
 * in RegisterLister and UnRegisterLister, reacts to item updates by playing the effect and
 * refreshing the count when the bag count has dropped.
 */
using UnityEngine;
using AutoGenerate.Data;
using AutoGenerate.Type;
using System.Collections.Generic;

[AddComponentMenu("UI/Views/ViewHeroItemUse")]
class ViewHeroItemUse : ViewBase
{
    /// <summary>
    /// Fixed display width for the item icon; the height is scaled from the sprite to keep its
    /// aspect ratio.
    /// </summary>
    const float ICON_WIDTH = 96;

    public UISprite heroIcon;

    public UILabel heroName;

    public UILabel heroLv;

    public PanelItemUseHeroPropertyList heroPropertyList;

    public PanelItemUseSkillPropertyList heroSkillList;

    public ParticleSystem effect;
    /// <summary>
    /// Last level seen. It is reset after each level-up box so that one level change opens only one
    /// box.
    /// </summary>
    protected int heroOldLevel = 0;

    public ItemButton btnUse;

    public UISprite itemIcon;

    public UILabel itemName;

    public UILabel itemCount;

    public UILabel itemDesc;

    public PanelInventoryPropertyList itemPropertys;


    HeroBase _selHero;
    int _itemId;
    /// <summary>
    /// Count shown by the last RefreshItemCount. OnMessage compares it with the bag to detect that
    /// an item was used up.
    /// </summary>
    int _itemCount;

    public override float ZPos { get { return -100; } }

    public override bool IsShowBackground()
    {
        return true;
    }

    protected override void Init()
    {
        base.Init();
        btnUse.SetBtnCallback(0, OnBtnUseClicked);
        btnClose.SetBtnCallback(0, OnClose);
    }

    void OnClose(int idx)
    {
        DeActiveAnim();
    }

    void OnBtnUseClicked(int idx)
    {
        // Count and the can-not-use reason are checked again on each click, apart from the button
        // colour set in RefreshItemCount.
        if (_itemId > 0)
        {
            int count = Level.Instance.PlayerRole.ItemBagManager.GetItemCountById(_itemId);
            if (count > 0)
            {
                ItemProperty itemProperty = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(_itemId);
                ViewItemBag.ItemCanNotUseReason reason = ViewItemBag.GetItemCanNotUseReason(itemProperty);
                // A nonzero reason shows red screen text and uses nothing.
                if (reason != 0)
                {
                    string reasonStr = ViewItemBag.GetReasonString(reason);
                    LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", reasonStr, LeTextAnimatorManager.Red);
                    return;
                }
                Level.Instance.PlayerRole.ItemBagManager.UseItem(_itemId, 1);
            }
        }
    }


    public void OpenView(HeroBase hero, int itemId)
    {
        _selHero = hero;
        _itemId = itemId;
        if (!gameObject.activeSelf)
        {
            // The level is recorded only when opening from inactive. Reopening while shown keeps
            // the earlier recorded level.
            ActiveAnim();
            heroOldLevel = _selHero.HeroLevel;
        }
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public override void RefreshView()
    {
        base.RefreshView();
        if (_selHero == null)
            return;

        // The use effect is hidden on refresh; OnMessage turns it on again after an item is
        // consumed.
        effect.gameObject.SetActive(false);
        RefreshViewHeroData();
        RefreshViewItemData();
    }

    protected override void OnUpdate()
    {
        if (_selHero == null)
            return;

        RefreshViewHeroData();
        // For example, recorded level 3 and current level 5 open one box with old level 3, and 5
        // becomes the recorded level.
        if (_selHero.HeroLevel != heroOldLevel)
        {
            MessageBoxManager.Instance.OpenMessageBoxHeroLevelUpNew(_selHero, heroOldLevel);
            heroOldLevel = _selHero.HeroLevel;
        }
    }

    private void RefreshViewHeroData()
    {
        if (_selHero == null)
            return;
        heroName.text = Localization.instance.Get("HERO_NAME_" + _selHero.HeroName.ToString());
        heroLv.text = Localization.instance.Get("HERO_LEVEL") + _selHero.HeroLevel;
        heroIcon.spriteName = _selHero.HeroName.ToString() + "Icon";
        // Because OnUpdate calls this method every update, skill cooldowns are advanced here each
        // time.
        Level.Instance.PlayerRole.heroSummonManager.UpdateSkillCollDown();
        List<ItemDataBase> datas = new List<ItemDataBase>();
        ItemUseItemHeroPropertyData heroPro = new ItemUseItemHeroPropertyData();
        datas.Add(heroPro);
        heroPro.icon = "Xp";
        // At max level both values use GetExp(MaxLevel-1), so the bar reads as full, for example
        // "N/N".
        if (_selHero.HeroLevel >= _selHero.MaxLevel)
        {
            heroPro.avildValue = heroPro.baseMaxValue = _selHero.GetExp(_selHero.MaxLevel-1);
            heroPro.addictionValue = 0;
            heroPro.text = heroPro.avildValue + "/" + heroPro.avildValue;
        }
        else
        {
            heroPro.avildValue = _selHero.CurrentExp;
            heroPro.baseMaxValue = _selHero.Exp;
            heroPro.addictionValue = 0;
            heroPro.text = heroPro.avildValue + "/" + heroPro.baseMaxValue;
        }

        heroPro = new ItemUseItemHeroPropertyData();
        datas.Add(heroPro);
        heroPro.icon = "Hp";
        heroPro.avildValue = _selHero.HP;
        heroPro.baseMaxValue = Mathf.FloorToInt(_selHero.CurrentMaxHP);
        heroPro.addictionValue = 0;
        heroPro.text = heroPro.avildValue + "/" + heroPro.baseMaxValue;
        heroPropertyList.RefreshItemsByData(datas, false);

        datas = new List<ItemDataBase>();
        // One skill entry per index up to TotalSkillTypeCount, each reading skillInfoList at the
        // same index.
        for (int i = 0; i < _selHero.TotalSkillTypeCount; ++i)
        {
            ItemUseItemSkillData skill = new  ItemUseItemSkillData();
            datas.Add(skill);
            skill.skillName = Localization.instance.Get("HERO_SKILLS_" + ((AutoGenerate.Type.HeroSkill)_selHero.skillInfoList[i].heroSkillType).ToString());
            skill.icon = ((AutoGenerate.Type.HeroSkill)_selHero.skillInfoList[i].heroSkillType).ToString() + "Icon";
            skill.skillAvalibleCount = _selHero.GetSkillAvailableCount(i);
            // The remaining cooldown is truncated to a whole number by the int cast.
            skill.rechargeTime = (int)_selHero.GetSkillCollDownLeftTimes(i);
            skill.rechargeTotalTime = _selHero.GetSkillRechargeTime(i);
            skill.skillType = _selHero.skillInfoList[i].heroSkillType;
            skill.skillTotalCount = _selHero.GetBufferedSkillMaxvAilableCount(i);
        }
        heroSkillList.RefreshItemsByData(datas, false);
    }


    private void RefreshViewItemData()
    {
        // An id of zero or less skips the item panel entirely, including the count label and the
        // button colour.
        if (_itemId <= 0)
            return;
        AutoGenerate.Data.ItemProperty itemProperty = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(_itemId);
        // Building-related items take their icon from the view atlas; all other items use the item
        // atlas.
        bool anothoAtlas = itemProperty.RelevanceType == ItemRelevaceType.Build_Building;
        if (!anothoAtlas)
        {
            itemIcon.atlas = ConfigManager.Instance.GetItemAtlas();
        }
        else
        {
            itemIcon.atlas = ConfigManager.Instance.GetViewAtlas();
        }
        itemIcon.spriteName = itemProperty.Icon;

        UIAtlas.Sprite sprite = itemIcon.GetAtlasSprite();
        Rect contentRect = sprite.outer;

        float height = contentRect.height;
        float width = contentRect.width;
        // For example, a 48×64 outer rect gives ratio 2 and a scale of 96×128.
        float ratio = ICON_WIDTH / width;
        itemIcon.transform.localScale = new Vector3(ICON_WIDTH, ratio * height, 1);
        itemName.text = Localization.instance.Get(itemProperty.ItemName);
        itemDesc.text = Localization.instance.Get(itemProperty.Description);
        itemPropertys.RefreshItemsByData(ViewItemBag.GetItemProrpertysData(itemProperty), false);
        RefreshItemCount();
    }

    private void RefreshItemCount()
    {
        _itemCount = Level.Instance.PlayerRole.ItemBagManager.GetItemCountById(_itemId);
        if (_itemCount > 0)
        {
            // A nonzero reason greys the button, and an empty bag greys it too. This changes the
            // sprite only.
            ViewItemBag.ItemCanNotUseReason reason = ViewItemBag.GetItemCanNotUseReason(_itemId);
            if (reason != 0)
            {
                btnUse.SetBackgoundSprite("BtnGray");
            }
            else
            {
                btnUse.SetBackgoundSprite("BtnBlue");
            }
            itemCount.text = "X" + _itemCount;
        }
        else
        {
            btnUse.SetBackgoundSprite("BtnGray");
            // The zero count is drawn in red with NGUI colour markup.
            itemCount.text = "[ff0000]X0[-]";
        }
    }

    protected override void RegisterLister()
    {
        base.RegisterLister();
        MsgCenter.GUICenter.AddListener(OnMessage, MsgInternalDefine.UI);
    }

    protected override void UnRegisterLister()
    {
        base.UnRegisterLister();
        MsgCenter.GUICenter.RemoveListener(OnMessage, MsgInternalDefine.UI);
    }

    void OnMessage(MsgBase note)
    {
        MsgUI msg = note as MsgUI;
        // Unity's overloaded equality makes this == null true once the component has been
        // destroyed, so late messages are ignored.
        if (this == null || msg == null)
            return;

        switch (msg.msgType)
        {
            case MsgUIDefine.onUpdateItems:
                {
                    if (gameObject == null || !gameObject.activeSelf || Level.Instance == null)
                        return;
                    int count = Level.Instance.PlayerRole.ItemBagManager.GetItemCountById(_itemId);
                    // Only a decrease triggers this. For example, shown 3 and bag 2 plays the
                    // effect and the label becomes X2. An increase leaves _itemCount and the label
                    // unchanged.
                    if (_itemId > 0 && _itemCount > count)
                    {
                        effect.gameObject.SetActive(true);
                        // Clear then Play restarts the effect from the beginning, even if it is
                        // still running.
                        effect.Clear(true);
                        effect.Play(true);
                        RefreshItemCount();
                    }
                    break;
                }
            default:
                break;
        }
    }


}

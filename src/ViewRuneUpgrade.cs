/*
 * Shows a popup where the player picks how many copies of an owned rune to combine into one rune
 * of the next level, shows the mana and soul costs and a displayed success rate, then sends the
 * request and shows the outcome. OpenView fills runeId, upgradeInfos, runeItem and currCount from
 * the bag and the make-rule table, and RefreshView and the click handlers read them. An upgrade
 * click checks bag space and the count range, then hands UpgradeConfirm to the cost check;
 * UpgradeConfirm sends the request and starts the juhua animation in the Bloom state. OnGUIMessage
 * stores the server reply, and Update uses it to step the animation from Bloom to Draw and then
 * open ViewRuneUpgradeResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using AutoGenerate.Data;
using Message;


[AddComponentMenu("UI/Views/ViewRuneUpgrade")]
class ViewRuneUpgrade : ViewBase
{
    // Top view
    public UILabel sourceName;
    public UILabel sourceDesc;
    public UILabel sourceCount;
    public ItemRuneButton sourceRune;
    
    //Middle Button
    public ItemButton minus;
    public ItemButton plus;
    
    public ItemButton doUpgrade;
    public ItemButton about;

    // Bottom View
    public ItemRuneButton upgradedRune;
    
    public UILabel upgradedName;
    public UILabel upgradedDesc;
    public UILabel successProbability;
    public UILabel manaCost;
    public UILabel soulCost;

    /// <summary>
    /// Rune property id of the source rune, set by OpenView and combined with NextRuneLevel to find
    /// the upgraded rune.
    /// </summary>
    [HideInInspector]
    public int runeId;
    /// <summary>
    /// The bag entry for the source rune; its Count is the upper bound for currCount.
    /// </summary>
    [HideInInspector]
    public Message.ItemMacro runeItem;
    /// <summary>
    /// Number of source runes to consume. The plus and minus handlers keep it within the owned
    /// count and the rule's limits.
    /// </summary>
    [HideInInspector]
    public int currCount;
    /// <summary>
    /// Make rule looked up by the source rune's level; it supplies the count limits, the costs, the
    /// next level and the displayed success-rate range.
    /// </summary>
    public RuneMakeRule upgradeInfos;
    /// <summary>
    /// Upgrade animation object, hidden by every RefreshView and shown only once UpgradeConfirm
    /// sends a request.
    /// </summary>
    public ItemJuhua juhua;

    public ViewRuneUpgrade()
    {
    }

    public override bool IsShowBackground()
    {
        return !ItemAdjusterBase.Is3and2Resolution();
    }

    public override float ZPos
    {
        get
        {
            return -75;
        }
    }

    protected override void Init()
    {
        // Each handler ignores the idx argument passed by SetBtnCallback.
        base.Init();
        minus.SetBtnCallback(0, OnMinusClick);
        plus.SetBtnCallback(0, OnPlusClick);
        doUpgrade.SetBtnCallback(0, OnUpgradeClick);
        btnClose.SetBtnCallback(0, OnCloseClick);
        about.SetBtnCallback(0,OnAboutClick);
    }

    void OnAboutClick(int idx)
    {
        
        MessageBoxManager.Instance.OpenMessageBoxServerNotice(Localization.instance.Get("RUNE_UPGRADE_INTRODUCTION"));

    }


    private  void OnUpgradeClick(int idx)
    {
        // Builds the bag change the upgrade would make, removing currCount source runes and adding
        // one next-level rune, so the space check counts both sides.
        List<Message.ItemMacro> items = new List<Message.ItemMacro>();
        items.Add(new Message.ItemMacro(runeItem.ItemId, -currCount));
        ItemProperty rune4Item = RuneInfo.GetItemProperty(RuneManager.GetRuneProperty(runeId, upgradeInfos.NextRuneLevel).Id);
        items.Add(new Message.ItemMacro(rune4Item.Id, 1));
        if (!Level.Instance.PlayerRole.ItemBagManager.IsBagCouldPutInItemList(items))
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("INFO_BACKPACK_FULL"),
                                                    Color.red, false);
            return;
        }

        // The count must lie within the rule's inclusive range; for example, with Min 3 and Max 5
        // a count of 2 or 6 shows the toast instead of charging.
        if (currCount >= upgradeInfos.MinUpgradeCount && currCount <= upgradeInfos.MaxUpgradeCount)
        {
            int cost4Mana = upgradeInfos.UpgradeCostMana;
            int cost4Soul = upgradeInfos.UpgradeCoseSoul;
            // Soul comes before mana in this call, the reverse of the order the costs are read.
            // UpgradeConfirm is passed as the callback that continues the upgrade.
            Level.Instance.PlayerRole.ResourceManager.SoulAndManaCost(cost4Soul,
                                                                      cost4Mana,
                                                                      UpgradeConfirm);
        }
        else
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("RuneLessThanMin"),
                                                   Color.red, false);
        }
    }

    private void UpgradeConfirm()
    {
        // Rebuilds the same bag change and checks space again, because this runs later as the cost
        // callback and not directly from the click.
        List<Message.ItemMacro> items = new List<Message.ItemMacro>();
        items.Add(new Message.ItemMacro(runeItem.ItemId, -currCount));
        ItemProperty rune4Item = RuneInfo.GetItemProperty(RuneManager.GetRuneProperty(runeId, upgradeInfos.NextRuneLevel).Id);
        items.Add(new Message.ItemMacro(rune4Item.Id, 1));
        if (Level.Instance.PlayerRole.ItemBagManager.IsBagCouldPutInItemList(items))
        {
            // The reply comes back later as a RuneMsg through OnGUIMessage, not from this call.
            Level.Instance.PlayerRole.RuneMessageManager.SendUpgradeRune(runeId, currCount, upgradeInfos.UpgradeCostMana, upgradeInfos.UpgradeCoseSoul);
            RuneInfo currRune = RuneManager.GetRuneInfo(runeId);
            juhua.gameObject.SetActive(true);
            // OnJuhuaDrawFinish closes the whole view when the animation reports that it is done.
            juhua.ResetAndPlay(currCount, currRune.SpriteName, OnJuhuaDrawFinish);
            // Starts the timing that Update uses. Real time is not affected by the game's time
            // scale.
            animState = JuhuaState.Bloom;
            animationPlayingSec = Time.realtimeSinceStartup;
                    
        }
        else
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("INFO_BACKPACK_FULL"),
                                                    Color.red, false);
        }
    }

    private void OnPlusClick(int idx)
    {
        // Raises the count, then clamps it first to the owned count and then to MaxUpgradeCount.
        // For example, owning 4 with Max 5, a click at 4 gives 5, which is reset to 4 with a
        // toast. Neither clamping branch refreshes the labels.
        ++currCount;
        if (currCount > runeItem.Count)
        {
            currCount = runeItem.Count;
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("CRAFT_RUNE_NO_MORE"),
                                  Color.red, false);
        }
        else if (currCount > (upgradeInfos.MaxUpgradeCount))
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("CRAFT_RUNE_UP_TO_LIMIT"),
                                    Color.red, false);
            currCount = upgradeInfos.MaxUpgradeCount;
        }
        else
        {
            RefreshView();
        }
    }

    private void OnMinusClick(int idx)
    {
        currCount--;
        // The lower bound is the smaller of the rule's minimum and the owned count. With Min 3 and
        // 2 owned the bound is 2, so the count cannot drop below what OpenView set.
        int min = Mathf.Min(upgradeInfos.MinUpgradeCount, runeItem.Count);
        if (currCount < min)
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("CRAFT_RUNE_LESS_THAN_MIN"),
                                  Color.red, false);
            currCount = min;
        }
        RefreshView();
    }
    public override void RefreshView()
    {
        base.RefreshView();
        DebugLog.Assert(runeId > 0 && upgradeInfos != null);

        manaCost.text = upgradeInfos.UpgradeCostMana.ToString();
        soulCost.text = upgradeInfos.UpgradeCoseSoul.ToString();

        RuneInfo sourceInfo = RuneManager.GetRuneInfo(runeId);
         sourceName.text = sourceInfo.DisplayName;
         sourceDesc.text = sourceInfo.Description;
         sourceCount.text = currCount.ToString();
         sourceRune.ButtonRune.SetBackgoundSprite(sourceInfo.SpriteName);
         sourceRune.LabelLevel.text = sourceInfo.runeProperty.Level.ToString();
         // The rate is wrapped in an NGUI color tag ([6BAC00] ... [-]) and formatted with "P0" as
         // a whole percentage.
         successProbability.text = Localization.instance.Get("INFO_SUCCESS_RATE") + "[6BAC00]" + GetSuccessProbality4Display(upgradeInfos, currCount).ToString("P0") + "[-]";

        RuneInfo upgradedInfo = RuneManager.GetRuneInfo(RuneManager.GetRuneProperty(runeId, upgradeInfos.NextRuneLevel).Id);
        upgradedName.text = upgradedInfo.DisplayName;
        upgradedDesc.text = upgradedInfo.Description;


        upgradedRune.ButtonRune.SetBackgoundSprite(upgradedInfo.SpriteName);
        upgradedRune.LabelLevel.text = upgradedInfo.runeProperty.Level.ToString();

        juhua.gameObject.SetActive(false);
        
    }
    void OnJuhuaDrawFinish(int result)
    {
        DeActiveAnim();
    }
    /// <summary>
    /// Interpolates linearly from MinSuccessRateDisplay at MinUpgradeCount to MaxSuccessRateDisplay
    /// at MaxUpgradeCount. For example, counts 3 to 5 with rates 0.2 to 0.6 give a step of 0.2, so
    /// a count of 4 shows 0.4. A null rule gives 0.
    /// </summary>
    public static float GetSuccessProbality4Display(RuneMakeRule rule, int count)
    {
        float probality = 0f;

        if (rule != null) //can be custom number
        {
            float divide = (rule.MaxSuccessRateDisplay - rule.MinSuccessRateDisplay) / (rule.MaxUpgradeCount - rule.MinUpgradeCount);
            probality = divide * (count - rule.MinUpgradeCount) + rule.MinSuccessRateDisplay;
        }
        return probality;
    }

    /// <summary>
    /// Leaves the view closed unless the bag exists, the item is owned with a positive count, it
    /// maps to a rune property, a rule exists for that level, and the rule's next level differs
    /// from its base level.
    /// </summary>
    public void OpenView(int itemId)
    {
        ItemBagManager bagManager = Level.Instance.PlayerRole.ItemBagManager;

        if (bagManager != null)
        {
            
            Message.ItemMacro target= bagManager.GetOwnedItemById(itemId);
            if (target != null && target.Count > 0)
            {
                RuneProperty runeProperty = RuneInfo.GetRunePropertyByItemId(itemId);
                if (runeProperty != null)
                {
                    RuneMakeRule rule = CharacterDefineData.Instance.Manager.RuneMakeRuleData.GetPropertyByKeyName(runeProperty.Level);
                    if (rule != null && rule.NextRuneLevel != rule.BaseRuneLevel)
                    {
                        this.runeId = runeProperty.Id;
                       
                        this.upgradeInfos = rule;

                        this.runeItem = target;
                        // The starting count is the owned count capped at MaxUpgradeCount; owning
                        // 7 with Max 5 starts at 5. It is not raised to the minimum.
                        this.currCount = runeItem.Count > upgradeInfos.MaxUpgradeCount ? upgradeInfos.MaxUpgradeCount : runeItem.Count;
                        ActiveAnim();
                    }
                }
            }
        }
    }

    protected override void RegisterLister()
    {
        base.RegisterLister();
        // A new delegate over the same method and instance compares equal in C#, which lets
        // UnRegisterLister remove this listener with a fresh delegate.
        MsgCenter.GUICenter.AddListener(new OnMsgDelegate(OnGUIMessage),  MsgInternalDefine.Rune);
    }

    protected override void UnRegisterLister()
    {
        base.UnRegisterLister();
        MsgCenter.GUICenter.RemoveListener(new OnMsgDelegate(OnGUIMessage), MsgInternalDefine.Rune);

    }

    /// <summary>
    /// Latest upgrade reply that Update has not yet handled; null means nothing is pending.
    /// </summary>
    protected RuneMsg upgradeResult = null;

    protected float animationPlayingSec = 0f;

    protected JuhuaState animState = JuhuaState.None;

    private void OnGUIMessage(MsgBase note)
    {
        RuneMsg upgradeRuneResult = note as RuneMsg;
        if (upgradeRuneResult != null)
        {
            if (upgradeRuneResult.Operation == RuneMsg.RuneOperateType.UpgradeRune)
            {
                // Other rune operations are ignored, so only upgrade replies drive the animation.
                upgradeResult = upgradeRuneResult;
                
            }
        }
    }

    protected enum JuhuaState
    {
        None,
        Bloom,
        Draw
    };

    private void Update()
    {
        // While no reply has arrived nothing advances, so Bloom lasts at least one second and
        // until the reply comes.
        if (upgradeResult != null)
             {

                 if (animState == JuhuaState.Bloom && Time.realtimeSinceStartup - animationPlayingSec > 1f)
                 {
                     animState = JuhuaState.Draw;
                     animationPlayingSec = Time.realtimeSinceStartup;
                     // The draw animation gets the server result code.
                     juhua.BeginDraw(upgradeResult.ParamInt);
                 }
                 else if (animState == JuhuaState.Draw && Time.realtimeSinceStartup - animationPlayingSec > AnimationTime)
                 {
                     ViewRuneUpgradeResult view = UIManager.Instance.GetViewByType(typeof(ViewRuneUpgradeResult)) as ViewRuneUpgradeResult;
                     if (view == null)
                     {
                         // Leaves upgradeResult set, so the next frame tries again.
                         return;
                     }
                     int result = upgradeResult.ParamInt;
                    // The reply is cleared before it is handled, so the result view opens once per
                    // reply.
                    upgradeResult = null;
                     animState = JuhuaState.None;
                     switch (result)
                     {
                         case (int)RuneMsg.RuneOperateResult.Success:
                             RuneInfo currRune = RuneManager.GetRuneInfo(RuneManager.GetRuneProperty(runeId, upgradeInfos.NextRuneLevel).Id);
                             // On success the result view shows the next-level rune and passes
                             // false, so it sends the quest notification.
                             view.OpenView(currRune, false);
                             break;
                         case (int)RuneMsg.RuneOperateResult.Failed:
                             view.OpenView(null, false);
                             break;
                         default:
                             // A result code other than Success or Failed throws here.
                             throw new ArgumentOutOfRangeException();
                     }
                 }
             }
    }

    private void OnCloseClick(int idx)
    {
        DeActiveAnim();
    }
}

/*
 * Drives the main HUD of the player's city. It fills labels, bars and icons from
 * Level.Instance.PlayerRole and several manager singletons, and sends button clicks on to other
 * views fetched through UIManager. Init wires the button callbacks, builds the hero HP flash tween
 * and attaches tip events, and Active then pulls a full snapshot of player, resource, hero and VIP
 * data. After that the HUD stays current in two ways: OnUpdate polls timers and indicators, and
 * the listeners added in RegisterLister react to building, adorning, UI, quest, rune and network
 * messages. The _selActor field lets the selection messages agree on which actor the building
 * toolbar follows.
 */
using UnityEngine;
using System.Text;
using System.Globalization;
using AutoGenerate.Type;
using Message;

[AddComponentMenu("UI/Views/ViewInterface")]
internal class ViewInterface : ViewBase
{
    /// <summary>
    /// Fraction of the hero's maximum HP below which RefreshHeroInfo starts the flash tween and
    /// swaps the bar sprite. For example, 20 of 100 HP gives 0.2, which is under 0.25, so the bar
    /// flashes.
    /// </summary>
    public const float HpFlashValue = 0.25f;
    public const string HpBarNormal = @"HpColor";
    public const string HpBarLess = @"HpColor";
    public const string HpBarBuilding = @"HeroHpBarInterface_b";

    /// <summary>
    /// Hidden in Init and shown in Active. After that, the building and adorning message handlers
    /// show it, hide it or refresh it for the selected actor.
    /// </summary>
    public PanelBuildingFuncToolBar buildingFuncToolBar;//正在建造的时候的toolbar

    public UILabel  playerLv;
    public UILabel  playerName;
    public UILabel  playerTitle;
    public UISlider playerExpProgress;
    public UILabel  playerLuck;

    public ItemButton btnFameInfo;
    public ItemButton btnRank;
    public UILabel    playerFame;

    public ItemButton btnStore;// 商店按钮
    public ItemProgressBar goldResource;
    public ItemProgressBar manaResource;
    public ItemProgressBar soulResource;

    public UILabel    crystalLabel;
    public UILabel    workerLabel;
    public UILabel    shieldLabel;


    public ItemButton btnAttack;// 攻打按钮
    public ItemButton btnAddWorker;// 添加苦工
    public ItemButton btnAddShield;// 获得时之盾
    public ItemButton btnAddCrystal;//获得水晶

    public ItemButton btnSettings;//系统，声音，帮助
    public ItemButton btnMessages;//消息
    public ItemButton btnBattleLog;//战报
    public ItemInfoCount newMessage;
    public ItemInfoCount battleRecord;
    public ItemButton btnInventory;// 头盔按钮 物品栏
    public ItemButton btnHeros;// 剑按钮
    public ItemButton btnLuck;
    public ItemButton btnNotice;//公告按钮

    public UISlider heroHp;
    public UISprite heroIcon;
    public UISprite goldIcon;
    public UISprite manaIcon;
    public UISprite crystalIcon;

    public Transform expIconRoot;
    public ItemButton btnQuest;
    public ItemButton btnAddHeroHp;  // 回血按钮
    public ItemButton btnVip;        // vip按钮
    /// <summary>
    /// Shown by RefreshQuestInfo whenever IsShowQuestIndicator is true. It is recomputed on every
    /// quest message and on achievement claim or unlock.
    /// </summary>
    public Transform QuestIndicator;
    /// <summary>
    /// Slides out a localized notice when a quest or achievement completes. It is only triggered
    /// while its state is None, so a running stretch is never restarted.
    /// </summary>
    public AutoStretchLabel QuestCompletedStretch;
    /// <summary>
    /// Slides out a localized notice on onHasNewNotice. Like the quest label, it is only triggered
    /// while idle.
    /// </summary>
    public AutoStretchLabel NoticeCompletedStretch;

    //卡片
    public ItemButton BtnActivity;       // 限时代币特效
    /// <summary>
    /// Created on first need by RefreshActivityButton from PrefabFxActivity, then kept as a child
    /// of BtnActivity and reused. particleBtnActivity caches the first ParticleSystem found under
    /// it.
    /// </summary>
    protected GameObject fxBtnActivity;
    /// <summary>
    /// Instantiated from PrefabViewActivity on the first click of BtnActivity and reused on every
    /// later click.
    /// </summary>
    protected ViewSpecialActivity viewActivity;
    protected ParticleSystem particleBtnActivity;
    public GameObject PrefabFxActivity;
    public GameObject PrefabViewActivity;

    /// <summary>
    /// Shown by RefreshBagIndicator while ViewItemBag.NewItemData holds any entry.
    /// </summary>
    public Transform BagNewIndicator;
    /// <summary>
    /// Visible only while the player's build layout reports a change. Clicking it asks for
    /// confirmation before backing the layout up.
    /// </summary>
    public ItemButton BtnSaveCity;

    /// <summary>
    /// Foreground sprite of the heroHp slider, cached in Init. RefreshHeroInfo switches its
    /// spriteName between HpBarLess and HpBarNormal.
    /// </summary>
    protected UISprite heroHpSprite;
    /// <summary>
    /// Colour tween on the HP bar, created in Init and left disabled. It runs only while hero HP is
    /// below HpFlashValue.
    /// </summary>
    protected TweenColor _heroHpBarTweener;
    /// <summary>
    /// Actor most recently chosen by a Select message, or null after a dismantle or put-down. The
    /// Upgrating, CancelUpgrating, LineWallBlocking, Moving and BuildingRuneChanged cases act only
    /// when the message's actor is this one.
    /// </summary>
    private ActorBase _selActor;

    protected override bool EnableShowHideAnimation
    {
        get { return false; }
    }

    public override float ZPos
    {
        get { return -10; }
    }

    protected override void Init()
    {
        base.Init();

        // The clan message counter starts hidden, and Active fills it through SetInfo.
        newMessage.gameObject.SetActive(false);


        // The toolbar stays hidden until Active runs or an actor is selected.
        buildingFuncToolBar.DeActive();

        // By the callbacks wired here, btnRank opens ViewRank through OnFameInfo and btnFameInfo
        // opens ViewPlayerInfo through OnPlayerInfo. Every callback is registered at index 0.
        btnRank.SetBtnCallback(0, OnFameInfo);
        btnFameInfo.SetBtnCallback(0, OnPlayerInfo);
        btnStore.SetBtnCallback(0, OnStore);
        btnAttack.SetBtnCallback(0, OnAttack);
        btnAddWorker.SetBtnCallback(0, OnAddWorker);
        btnAddShield.SetBtnCallback(0, OnAddShield);
        btnAddCrystal.SetBtnCallback(0, OnAddCrystal);
        btnSettings.SetBtnCallback(0, OnSettings);
        btnMessages.SetBtnCallback(0, OnMessages);
        btnBattleLog.SetBtnCallback(0, OnShowBattleLog);
        btnInventory.SetBtnCallback(0, OnInventory);
        btnHeros.SetBtnCallback(0, OnHeros);
        btnAddHeroHp.SetBtnCallback(0, OnAddHeroHpClick);

        // btnNotice is optional and is null-checked here and again in RegiestTipEvent. Its "new"
        // marker is visible while the notice button's read status is false. This path needs a
        // NoticeNewButton component on it.
        if (btnNotice != null)
        {
            btnNotice.SetBtnCallback(0, OnNotice);
            btnNotice.GetComponent<NoticeNewButton>().SetNewVisible(!NoticeDataManager.Instance.NoticeReadStatus.NoticeButtonReadStatus);
        }
        btnQuest.SetBtnCallback(0, OnQuestClick);
        btnLuck.SetBtnCallback(0, OnLuckClicked);

        // The tween is created, set to ping-pong between white and gray, and then disabled at
        // once. The bar therefore stays still until RefreshHeroInfo finds HP below HpFlashValue.
        _heroHpBarTweener = UITweener.Begin<TweenColor>(heroHp.gameObject, 0.5f);
        _heroHpBarTweener.style = UITweener.Style.PingPong;
        _heroHpBarTweener.from = Color.white;
        _heroHpBarTweener.to = Color.gray;
        _heroHpBarTweener.enabled = false;

        // Cached once so RefreshHeroInfo, which OnUpdate calls repeatedly, can swap sprite names
        // without a component lookup each time.
        heroHpSprite = heroHp.foreground.GetComponent<UISprite>();

        btnVip.SetBtnCallback(0, OnVipClick);

        //卡片
        BtnActivity.SetBtnCallback(0, OnSpecialActivityClick);

        // 备份
        BtnSaveCity.SetBtnCallback(0, OnSaveCityClick);

        //TipEvent
        RegiestTipEvent();
    }

    private void OnShowBattleLog(int idx)
    {
        ViewBattleLog vBattleLog = UIManager.Instance.GetViewByType(typeof(ViewBattleLog)) as ViewBattleLog;
        // Opens the battle log only when the view exists and is not already active. A second click
        // while it is open does nothing.
        if (vBattleLog != null && !vBattleLog.gameObject.activeSelf)
        {
            vBattleLog.OpenView();
        }
    }

    public void OnSpecialActivityClick(int idx)
    {
        // The first click instantiates the activity view. It is parented to this HUD's own parent
        // at the local origin so it sits beside the HUD in the same UI hierarchy.
        if (viewActivity == null)
        {
            GameObject go = Instantiate(PrefabViewActivity) as GameObject;
            viewActivity = go.GetComponent<ViewSpecialActivity>();
            viewActivity.transform.parent = base.transform.parent;
            viewActivity.transform.localPosition = Vector3.zero;
        }

        viewActivity.OpenView();
    }

    void OnVipClick(int idx)
    {
        // VIP details cannot be opened while EventManage reports an event running. In that case
        // the click is dropped.
        if (EventManage.Instance.GetEventRun)
        {
            return;
        }
        ViewVipDetail vViewVipDetail = UIManager.Instance.GetViewByType(typeof(ViewVipDetail)) as ViewVipDetail;
        if (vViewVipDetail != null)
        {
            vViewVipDetail.OpenView(false);
        }
    }

    void OnQuestClick(int idx)
    {
        ViewQuest viewQuest = UIManager.Instance.GetViewByType(typeof(ViewQuest)) as ViewQuest;
        // The quest view is opened on its GrownQuest tab.
        viewQuest.OpenView(ViewQuest.OpenType.GrownQuest);
    }

    // 点击公告栏按钮
    void OnNotice(int idx)
    {        
        ViewNotice viewNotice = UIManager.Instance.GetViewByType(typeof(ViewNotice)) as ViewNotice;
        viewNotice.OpenView(false);
    }

    //关闭web公告的回调函数
    void OnCloseNotice(string str)
    {
        LoadManager.Instance.StopLoadingAnim();
    }

    void OnLuckClicked(int idx)
    {
        // Pops up a white screen text effect with the localized DESC_LUCK description instead of
        // opening a view.
        LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("DESC_LUCK"), Color.white, true, 0f);
    }

    public override bool IsMain()
    {
        return true;
    }

    private void OnFameInfo(int idx)
    {
        ViewRank viewRank = UIManager.Instance.GetViewByType(typeof (ViewRank)) as ViewRank;
        viewRank.OpenView();
    }

    private void OnPlayerInfo(int idx)
    {
        ViewPlayerInfo viewPlayerInfo = UIManager.Instance.GetViewByType(typeof(ViewPlayerInfo)) as ViewPlayerInfo;
        viewPlayerInfo.OpenView();
    }

    private void OnHeros(int idx)
    {
        HeroBase hero = Level.Instance.PlayerRole.CurActiveHero;
        ViewHeroManage viewManageHero = UIManager.Instance.GetViewByType(typeof(ViewHeroManage)) as ViewHeroManage;
        // Nothing opens unless both the hero management view and an active hero exist.
        if (viewManageHero != null && hero != null)
        {
            viewManageHero.OpenView(hero);
        }
    }

    private void OnInventory(int idx)
    {
        MessageBoxManager.Instance.OpenMessageBoxBagNewEntrance();
    }

    private void OnMessages(int idx)
    {
        ViewMsgCenter viewMsgCenter = UIManager.Instance.GetViewByType(typeof (ViewMsgCenter)) as ViewMsgCenter;
        viewMsgCenter.OpenView(-1);
    }

    private void OnSettings(int idx)
    {
        GotoSetting();
    }

    /// <summary>
    /// Static, so code outside this HUD can open the platform's settings view without a
    /// ViewInterface instance.
    /// </summary>
    public static void GotoSetting()
    {
        // The settings screen depends on the platform: Apple and MM share one view, LaohuIOS has
        // its own, and every other platform uses the third-party view.
        if (PlatformManager.CurrentPlatform == PlatformManager.PlatformTypeDefine.Apple || PlatformManager.CurrentPlatform == PlatformManager.PlatformTypeDefine.MM)
        {
            ViewOptionMyPlaytform viewOptionMyPlaytform = UIManager.Instance.GetViewByType(typeof(ViewOptionMyPlaytform)) as ViewOptionMyPlaytform;
            viewOptionMyPlaytform.OpenView();
        }
        else if (PlatformManager.CurrentPlatform == PlatformManager.PlatformTypeDefine.LaohuIOS)
        {
            ViewLaohuIOSSettings viewLaohuIOSSettings = UIManager.Instance.GetViewByType(typeof(ViewLaohuIOSSettings)) as ViewLaohuIOSSettings;
            viewLaohuIOSSettings.OpenView();
        }
        else
        {
            ViewOptionThirdPlatform viewOptionThirdPlatform = UIManager.Instance.GetViewByType(typeof(ViewOptionThirdPlatform)) as ViewOptionThirdPlatform;
            viewOptionThirdPlatform.OpenView();
        }
    }

    private void OnAddCrystal(int idx)
    {
        // Opens the store building view set to the Treasure store and calls SetJumpTo(2). Nothing
        // happens if the view is not found.
        ViewStoreBuilding viewStore = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
        if (viewStore != null)
        {
            viewStore.SetStoreType(ViewStore.StoreType.Treasure);
            viewStore.SetJumpTo(2);
            viewStore.ActiveAnim(true);
        }
    }

    private void OnAddShield(int idx)
    {
        // Opens the same store view, but on the PayTools store type, with no jump target.
        ViewStoreBuilding viewStore = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
        if (viewStore != null)
        {
            viewStore.SetStoreType(ViewStore.StoreType.PayTools);
            viewStore.ActiveAnim(true);
        }
    }

    private void OnAddWorker(int idx)
    {
        // Asks the store view to sort by the Resource building sort, passing 21 as the second
        // argument. Unlike the crystal and shield buttons, it does not call ActiveAnim.
        ViewStoreBuilding viewStore = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
        if (viewStore != null)
        {
            viewStore.SetBuildSort(AutoGenerate.Type.BuildingSort.Resource, 21);
        }
    }

    private void OnReplay(int idx)
    {
        Level.OnReplay();
    }

    public override bool IsShowBackground()
    {
        return false;
    }

    protected override bool NeedAnchorUpdate()
    {
        return true;
    }

    public void RefreshBattleLogMark()
    {
        // Also called from OnUpdate, so the battle-log count follows ViewBattleLog without needing
        // a message.
        battleRecord.SetInfo(ViewBattleLog.GetTotalNewMessageCount());
    }

    public override void Active(bool bSwitchView = true)
    {
        // base.Active runs first. Everything after it rebuilds the whole HUD from current model
        // data, because message handlers only patch the parts they concern.
        base.Active(bSwitchView);

        newMessage.SetInfo(ViewMsgCenter.GetTotalNewMessageCount());
        battleRecord.SetInfo(ViewBattleLog.GetTotalNewMessageCount());

        playerLv.text = Level.Instance.PlayerRole.PlayerLevel + "";
        playerName.text = Level.Instance.PlayerRole.NickName;
        playerTitle.text = TitleManager.FillPlayerNameWithTitle(string.Empty, TitleManager.Instance.CurrentPlayerTitleId,TitleManager.FillStyle.OnlyTitle);
        // Experience fraction for the slider. For example, 300 of 1200 exp gives 0.25. A maximum
        // of 0 or less shows a full bar instead of dividing by zero.
        playerExpProgress.sliderValue = Level.Instance.PlayerRole.PlayerCurMaxExp > 0 ? (((float)Level.Instance.PlayerRole.PlayerExp) / (float)Level.Instance.PlayerRole.PlayerCurMaxExp) : 1;

        playerFame.text = Level.Instance.PlayerRole.PlayerFame + "";
        // Base luck comes from the inventory's bonus luck, converted to int. A LuckyEnhance buff,
        // if present, adds a green NGUI colour-tagged bonus suffix.
        int luck = System.Convert.ToInt32(Level.Instance.PlayerRole.InvetoryManager.AddationLuck);
        GameBuff buff = GameBuffManager.Instance.GetBuff(BufType.LuckyEnhance);
        if (buff == null)
        {
            playerLuck.text = luck + "";
        }
        else
        {
            // The bonus is the buff's total effect computed from the same base luck. For example,
            // base 12 and effect 5 give "12 [66FF00]+5[-]", where [-] closes the colour tag.
            playerLuck.text = luck + " [66FF00]+" + (System.Convert.ToInt32(buff.GetTotalEffectValue(Level.Instance.PlayerRole.InvetoryManager.AddationLuck))).ToString("D") + "[-]";
        }

        // Each bar gets its capacity as the maximum and the current amount. onChangeResourceInfo
        // later reads each bar's description text back as the amount previously shown.
        soulResource.FillData(string.Empty, null, Level.Instance.PlayerRole.ResourceManager.SoulCapacity, Level.Instance.PlayerRole.ResourceManager.Soul, ItemProgressBar.ProgressType.Money, ItemProgressBar.TextSuffixFormat.Current);
        goldResource.FillData(string.Empty, null, Level.Instance.PlayerRole.ResourceManager.GoldCapacity, Level.Instance.PlayerRole.ResourceManager.Gold, ItemProgressBar.ProgressType.Money, ItemProgressBar.TextSuffixFormat.Current);
        manaResource.FillData(string.Empty, null, Level.Instance.PlayerRole.ResourceManager.ManaCapacity, Level.Instance.PlayerRole.ResourceManager.Mana, ItemProgressBar.ProgressType.Money, ItemProgressBar.TextSuffixFormat.Current);

        crystalLabel.text = Level.Instance.PlayerRole.Crystal + "";
        // Shows idle workers over total workers, for example "3/5". onChangeWorker rewrites it the
        // same way.
        workerLabel.text = WorkerManage.Instance.GetLeisureWorker + "/" + WorkerManage.Instance.GetWorkerTotal;

        // RefreshHeroInfo may return early during an event dialog, leaving the hero widgets as
        // they were. The toolbar is then shown and refreshed with no actor argument, and the quest
        // indicator is recomputed.
        RefreshHeroInfo();
        buildingFuncToolBar.Active();
        buildingFuncToolBar.RefreshItemsByData();
        RefreshQuestInfo();

        btnAddHeroHp.gameObject.SetActive(false);

        VipManager vipMgr = VipManager.Instance;
        if (vipMgr != null)
        {
            int vipLevel = vipMgr.vipLevel;
            // Any VIP level of 0 or below is shown as "0"; for example, -1 displays "0".
            btnVip.SetLabelText(vipLevel > 0 ? vipLevel.ToString() : "0");
        }
    }

    void RefreshHeroInfo()
    {
        // During an event dialog, hero widgets are left untouched. This applies to every caller:
        // Active, OnUpdate and the summon and assign messages.
        if (EventState.Instance.GetIsEventDialoging)
        {
            return;
        }

        if(Level.Instance == null)
        {
            return;
        }

        HeroBase hero = Level.Instance.PlayerRole.CurActiveHero;
        // The hero button is shown only while the player has an active hero.
        btnHeros.gameObject.SetActive(hero != null);
        if (hero != null)
        {
            // The heal-speed-up button is shown only while the hero reports that its cure can be
            // sped up.
            btnAddHeroHp.gameObject.SetActive(hero.CanSpeedUpCured());
        
            heroIcon.gameObject.SetActive(true);
            // The icon sprite name is built from the hero's name plus "Icon", so the atlas must
            // contain a sprite with that name.
            heroIcon.spriteName = hero.HeroName + "Icon";
            heroHp.sliderValue = hero.HP / hero.CurrentMaxHP;
            // Below the threshold, the flash tween runs and the low-HP sprite is used. At or above
            // it, the tween is stopped.
            if (heroHp.sliderValue < HpFlashValue)
            {

                _heroHpBarTweener.enabled = true;
                heroHpSprite.spriteName = HpBarLess;
            }
            else
            {
                // The colour is reset to white before the tween is disabled, so the bar does not
                // freeze on a gray frame of the ping-pong.
                _heroHpBarTweener.color = Color.white;
                _heroHpBarTweener.enabled = false;
                heroHpSprite.spriteName = HpBarNormal;
            }
        }
        else
        {
            btnAddHeroHp.gameObject.SetActive(false);
            // With no hero, the bar is emptied and the speed-up button hidden. The icon keeps
            // whatever state it had.
            heroHp.sliderValue = 0;
        }
    }

    /// <summary>
    /// A null actor clears the toolbar's selection and hides it. A non-null actor shows the toolbar
    /// and rebuilds its items for that actor.
    /// </summary>
    void ShowBuildingFuncToolBar(ActorBase building)
    {
        if (building == null)
        {
            buildingFuncToolBar.ClearSelBuilding();
            buildingFuncToolBar.DeActive();
        }
        else
        {
            buildingFuncToolBar.Active();
            buildingFuncToolBar.RefreshItemsByData(building);
        }
    }

    void OnStore(int idx)
    {
        UIManager.Instance.EnterView(typeof(ViewStore));
    }

    void OnAttack(int idx)
    {
        // The stage menu opens only if the player has an army. Otherwise a red localized prompt
        // asks the player to train units first.
        if (Level.Instance.PlayerRole.HasArmy())
        {
            UIManager.Instance.EnterView(typeof(ViewStageMenu));
        }
        else
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("MESSAGE_TRAIN_UNIT_FIRST"), LeTextAnimatorManager.Red, false, 0f);
        }
    }

    #region MessageCenter

    /// <summary>
    /// 需要响应的消息从这里注册
    /// </summary>
    protected override void RegisterLister()
    {
        // Five listeners go on the GUI message centre and one, for VIP changes, on the network
        // centre. UnRegisterLister removes the same six pairs.
        Debug.Log("RegisterLister");
        MsgCenter.GUICenter.AddListener(OnAdorningMsg, MsgInternalDefine.Adorning);
        MsgCenter.GUICenter.AddListener(OnBuildingMsg,MsgInternalDefine.Building);
        MsgCenter.GUICenter.AddListener(OnUIMsg, MsgInternalDefine.UI);
        MsgCenter.GUICenter.AddListener(OnQuestMsg, MsgInternalDefine.Quest);
        MsgCenter.GUICenter.AddListener(OnRuneMessage, MsgInternalDefine.Rune);
        MsgCenter.NetworkCenter.AddListener(OnVipChange, MsgInternalDefine.Network);
    }

    /// <summary>
    /// 如果View被关闭了，一定要移除，否则NGUI会遍历Listener找view的方法，引发一场惨案
    /// </summary>
    protected override void UnRegisterLister()
    {
        Debug.Log("UnRegisterLister");
        MsgCenter.GUICenter.RemoveListener(OnBuildingMsg, MsgInternalDefine.Building);
        MsgCenter.GUICenter.RemoveListener(OnUIMsg, MsgInternalDefine.UI);
        MsgCenter.GUICenter.RemoveListener(OnQuestMsg, MsgInternalDefine.Quest);
        MsgCenter.GUICenter.RemoveListener(OnAdorningMsg, MsgInternalDefine.Adorning);
        MsgCenter.GUICenter.RemoveListener(OnRuneMessage, MsgInternalDefine.Rune);
        MsgCenter.NetworkCenter.RemoveListener(OnVipChange, MsgInternalDefine.Network);
    }

    void OnVipChange(MsgBase note)
    {
        // Only network messages whose body is GcVipInfo update the VIP label. Other network
        // messages are ignored.
        GcVipInfo msg = note.msgBody as GcVipInfo;
        if (msg != null)
        {
            btnVip.SetLabelText(msg.Level.ToString());
        }
    }

    void OnQuestMsg(MsgBase note)
    {
        MsgQuest msg = note as MsgQuest;
        if (msg != null)
        {
            // A completion message slides out the quest label only if the quest is marked complete
            // and the label is idle. CommonQuest uses the growth text, and any other quest uses
            // the timed-quest text.
            if (msg.msgType == MsgQuestDefine.MissionComplete)
            {
                Quest quest = msg.msgBody as Quest;
                if (quest != null && quest.missionComplete && QuestCompletedStretch.GetState() == AutoStretchLabel.StretchState.None)
                {
                    if (quest is CommonQuest)
                    {
                        QuestCompletedStretch.StretchOut(Localization.instance.Get("QUEST_GROW_COMPLETE"));
                    }
                    else
                    {
                        QuestCompletedStretch.StretchOut(Localization.instance.Get("QUEST_TIME_COMPLETE"));
                    }
                }
            }
            // Any MsgQuest, of any type, recomputes the quest indicator.
            RefreshQuestInfo();
        }
    }
    private void OnRuneMessage(MsgBase msg)
    {
        RuneMsg runeMsg = msg as RuneMsg;
        if (runeMsg!=null)
        {
            Debug.Log("msg:"+runeMsg);
            switch (runeMsg.RuneMessageType)
            {
                // The message bodies are cast directly, so a body of the wrong type throws
                // InvalidCastException. The hero case also passes the message's integer parameter
                // to OpenByHeroRune.
                case MsgRuneDefine.OpenRuneEquipViewByBuilding:
                    ViewRuneEquip viewRune1 = UIManager.Instance.GetViewByType(typeof(ViewRuneEquip)) as ViewRuneEquip;
                    viewRune1.OpenByBuilding((BuildingBase)runeMsg.msgBody);
                    break;
                case MsgRuneDefine.OpenRuneEquipViewByHero:
                    ViewRuneEquip viewRune2 = UIManager.Instance.GetViewByType(typeof(ViewRuneEquip)) as ViewRuneEquip;
                    viewRune2.OpenByHeroRune((HeroBase)runeMsg.msgBody, runeMsg.ParamInt);
                    break;
                // Operation results need nothing from the HUD. Any rune message type not listed
                // throws ArgumentOutOfRangeException.
                case MsgRuneDefine.RuneOperateResult:
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
    }
    protected override void OnUpdate()
    {
        long timerShieldRestTime = MapDataCollection.TimerShieldLeft.RealTimeLeft;
        // While the shield timer has time left it is shown formatted by TimerManager with 2 passed
        // as the second argument. At zero or below, the localized SHIELD_NONE text is shown.
        shieldLabel.text = timerShieldRestTime > 0 ? TimerManager.GetTimeLeftBySecond(timerShieldRestTime, 2) : Localization.instance.Get("SHIELD_NONE");
        // These refreshes poll state on each OnUpdate call rather than waiting for messages, so
        // hero HP, the activity button, the bag mark and the battle-log count follow the model
        // continuously.
        RefreshHeroInfo();
        RefreshActivityButton();
        RefreshBagIndicator();
        RefreshBattleLogMark();
        // The save button's visibility follows IsBuildLayoutChanged on each update.
        BtnSaveCity.gameObject.SetActive(Level.Instance.PlayerRole.IsBuildLayoutChanged());
    }

    private void RefreshBagIndicator()
    {
        BagNewIndicator.gameObject.SetActive(ViewItemBag.NewItemData.Count > 0);
    }

    private void RefreshActivityButton()
    {
        // The activity button is shown only when the special activity is available and no event is
        // running. Otherwise it is hidden, and the effect object already created is kept.
        if (SpecialActivity.Instance.IsAvalible && !EventManage.Instance.GetEventRun)
        {
            BtnActivity.gameObject.SetActive(true);

            if (fxBtnActivity == null)
            {
                // The effect is instantiated at most once, on the first update where the button
                // shows. It is attached to the button with a fixed local offset and scale.
                fxBtnActivity = Instantiate(PrefabFxActivity) as GameObject;
                if (fxBtnActivity != null)
                {
                    fxBtnActivity.transform.parent = BtnActivity.transform;
                    fxBtnActivity.transform.localPosition = new Vector3(0, -17, 64.0f);
                    fxBtnActivity.transform.localScale = new Vector3(320, 320, 320);

                    particleBtnActivity = fxBtnActivity.GetComponentInChildren<ParticleSystem>();
                }
            }

            if (particleBtnActivity != null)
            {
                // The particles are visible only while the activity reports a claim can be made.
                particleBtnActivity.gameObject.SetActive(SpecialActivity.Instance.CanClaim);
            }
        }
        else
        {
            BtnActivity.gameObject.SetActive(false);
        }
    }

    private void OnBuildingMsg(MsgBase msg)
    {
        // Unity's overloaded equality treats a destroyed component as null. This check stops a
        // message arriving after the HUD is destroyed from touching its widgets.
        if (this == null) return;
        MsgBuilding msgBuilding = msg as MsgBuilding;
        if (msgBuilding != null)
        {
            // The actor is null when the body is not an ActorBase. Comparisons with _selActor then
            // match only while nothing is selected.
            ActorBase actor = msgBuilding.msgBody as ActorBase;

            switch (msgBuilding.msgType)
            {
                // Dismantling or putting down an actor clears the selection, closes any upgrade
                // state on the toolbar for that actor, and hides the toolbar.
                case MsgBuildingDefine.Dismantle:
                case MsgBuildingDefine.PutingDown:
                    _selActor = null;
                    buildingFuncToolBar.CloseOnCancelUpgrading(actor);
                    ShowBuildingFuncToolBar(null);
                    break;
                // Upgrading always closes the toolbar's upgrade state for the actor. The toolbar
                // is rebuilt only if that actor is the selected one.
                case MsgBuildingDefine.Upgrating:
                    buildingFuncToolBar.CloseOnCancelUpgrading(actor);
                    if (_selActor == actor)
                    {
                        buildingFuncToolBar.RefreshItemsByData();
                        ShowBuildingFuncToolBar(_selActor);
                    }
                    break;
                // A cancelled upgrade or wall blocking refreshes the toolbar only for the selected
                // actor. Messages about other actors are ignored.
                case MsgBuildingDefine.CancelUpgrating:
                case MsgBuildingDefine.LineWallBlocking:
                    if (_selActor == actor)
                    {
                        buildingFuncToolBar.RefreshItemsByData();
                        ShowBuildingFuncToolBar(_selActor);
                    }
                    break;
                // Selection records the actor and shows the toolbar for it. A null body hides the
                // toolbar instead.
                case MsgBuildingDefine.Select:
                    _selActor = actor;
                    ShowBuildingFuncToolBar(msgBuilding.msgBody as ActorBase);
                    break;
                // Moving the selected actor hides the toolbar without clearing _selActor. A later
                // message for the same actor can therefore show the toolbar again.
                case MsgBuildingDefine.Moving:
                    if (_selActor == actor)
                    {
                        buildingFuncToolBar.DeActive();
                    }
                    break;
                // Summoning or assigning a hero changes hero data, so the hero widgets are
                // refreshed at once instead of waiting for the next update.
                case MsgBuildingDefine.SummonSuccess:
                case MsgBuildingDefine.AssignNewHero:
                    RefreshHeroInfo();
                    break;
                case MsgBuildingDefine.BuildingRuneChanged:
                    if (_selActor == actor)
                    {
                        buildingFuncToolBar.RefreshItemsByData();
                        ShowBuildingFuncToolBar(_selActor);
                    }
                    break;
            }
        }
    }

    private void OnAdorningMsg(MsgBase msg)
    {
        // Same destroyed-component guard as OnBuildingMsg. Adorning messages handle only put-down,
        // select and move, with the same effect on _selActor and the toolbar.
        if (this == null) return;
        MsgAdorning msgAdorning = msg as MsgAdorning;
        if (msgAdorning != null)
        {
            ActorBase actor = msgAdorning.msgBody as ActorBase;

            switch (msgAdorning.msgType)
            {
                case MsgAdorningDefine.PutingDown:
                    _selActor = null;
                    buildingFuncToolBar.CloseOnCancelUpgrading(actor);
                    ShowBuildingFuncToolBar(null);
                    break;
                case MsgAdorningDefine.Select:
                    _selActor = actor;
                    ShowBuildingFuncToolBar(msgAdorning.msgBody as ActorBase);
                    break;
                case MsgAdorningDefine.Moving:
                    if (_selActor == actor)
                    {
                        buildingFuncToolBar.DeActive();
                    }
                    break;
            }
        }
    }

    private void OnUIMsg(MsgBase msg)
    {
        if (this == null) return;
        MsgUI msgUI = msg as MsgUI;
        if (msgUI != null)
        {
            switch (msgUI.msgType)
            {
                case MsgUIDefine.onUpdateBuff:
                    // Rebuilds only the luck label when buffs change, using the same
                    // base-plus-buff rule as Active.
                    int luck = System.Convert.ToInt32(Level.Instance.PlayerRole.InvetoryManager.AddationLuck);
                    GameBuff buff = GameBuffManager.Instance.GetBuff(BufType.LuckyEnhance);
                    if (buff == null)
                    {
                        playerLuck.text = luck + "";
                    }
                    else
                    {
                        playerLuck.text = luck + "[66FF00] +" + (System.Convert.ToInt32(buff.GetTotalEffectValue(Level.Instance.PlayerRole.InvetoryManager.AddationLuck))).ToString("D") + "[-]";
                    }
                    break;
                case MsgUIDefine.onChangePlayerInfo:
                    // Rebuilds the player panel on player info changes. Level and fame are
                    // formatted with the invariant culture here, and the luck label is rebuilt as
                    // in the buff case.
                    playerLv.text = Level.Instance.PlayerRole.PlayerLevel.ToString(CultureInfo.InvariantCulture);
                    playerName.text = Level.Instance.PlayerRole.NickName;
                    playerTitle.text = TitleManager.FillPlayerNameWithTitle(string.Empty, TitleManager.Instance.CurrentPlayerTitleId, TitleManager.FillStyle.OnlyTitle);
                    playerExpProgress.sliderValue = Level.Instance.PlayerRole.PlayerCurMaxExp > 0 ? (((float)Level.Instance.PlayerRole.PlayerExp) / (float)Level.Instance.PlayerRole.PlayerCurMaxExp) : 1;
                    playerFame.text = Level.Instance.PlayerRole.PlayerFame.ToString(CultureInfo.InvariantCulture);
                    int luckPlayer = System.Convert.ToInt32(Level.Instance.PlayerRole.InvetoryManager.AddationLuck);
                    GameBuff buffPlayer = GameBuffManager.Instance.GetBuff(BufType.LuckyEnhance);
                    if (buffPlayer == null)
                    {
                        playerLuck.text = luckPlayer + "";
                    }
                    else
                    {
                        playerLuck.text = luckPlayer + "[66FF00] +" + (System.Convert.ToInt32(buffPlayer.GetTotalEffectValue(Level.Instance.PlayerRole.InvetoryManager.AddationLuck))).ToString("D") + "[-]";
                    }

                    ChallengeSectionType csType = Level.Instance.PlayerRole.PlayerChallengeSectionType;
                    // The fame button's background sprite is named after the player's challenge
                    // section value, so a sprite with that enum name must exist.
                    btnFameInfo.SetBackgoundSprite(csType.ToString());
                    break;
                // For each bar, the amount currently displayed is parsed back from its label
                // before FillData overwrites it. This parse throws unless the label holds plain
                // digits. When the parsed value differs from the model, a LableNumAnim counts from
                // old to new and the icon's scale tween restarts.
                case MsgUIDefine.onChangeResourceInfo:
                    // gold
                    int goldValue = System.Convert.ToInt32(goldResource.description.text);
                    goldResource.FillData(string.Empty, null, Level.Instance.PlayerRole.ResourceManager.GoldCapacity, Level.Instance.PlayerRole.ResourceManager.Gold);
                    if (goldValue != Level.Instance.PlayerRole.ResourceManager.Gold)
                    {
                        LableNumAnim anim = goldResource.description.gameObject.GetComponent<LableNumAnim>();
                        if (null == anim)
                        {
                            anim = goldResource.description.gameObject.AddComponent<LableNumAnim>();
                        }
                        // For example, a label showing 1200 with gold now at 1500 animates from
                        // 1200 to 1500, with 50 passed as the third argument. The component is
                        // added on first use and reused after that.
                        anim.SetAnimation(goldValue, Level.Instance.PlayerRole.ResourceManager.Gold, 50);

                        // Reset before Play restarts the pulse from its first frame even if a
                        // previous pulse is still running.
                        TweenScale t = goldIcon.GetComponent<TweenScale>();
                        t.Reset();
                        t.Play(true);
                    }
                    else
                    {
                        goldResource.FillData(string.Empty, null, Level.Instance.PlayerRole.ResourceManager.GoldCapacity, Level.Instance.PlayerRole.ResourceManager.Gold);
                    }

                    // mana
                    int manaValue = System.Convert.ToInt32(manaResource.description.text);
                    manaResource.FillData(string.Empty, null, Level.Instance.PlayerRole.ResourceManager.ManaCapacity, Level.Instance.PlayerRole.ResourceManager.Mana);
                    if (manaValue != Level.Instance.PlayerRole.ResourceManager.Mana)
                    {
                        LableNumAnim anim = manaResource.description.gameObject.GetComponent<LableNumAnim>();
                        if (null == anim)
                        {
                            anim = manaResource.description.gameObject.AddComponent<LableNumAnim>();
                        }
                        anim.SetAnimation(manaValue, Level.Instance.PlayerRole.ResourceManager.Mana, 50);

                        TweenScale t = manaIcon.GetComponent<TweenScale>();
                        t.Reset();
                        t.Play(true);
                    }
                    else
                    {
                        manaResource.FillData(string.Empty, null, Level.Instance.PlayerRole.ResourceManager.ManaCapacity, Level.Instance.PlayerRole.ResourceManager.Mana);
                    }

                    // soul
                    int soulValue = System.Convert.ToInt32(soulResource.description.text);
                    soulResource.FillData(string.Empty, null, Level.Instance.PlayerRole.ResourceManager.SoulCapacity, Level.Instance.PlayerRole.ResourceManager.Soul);
                    if (soulValue != Level.Instance.PlayerRole.ResourceManager.Soul)
                    {
                        LableNumAnim anim = soulResource.description.gameObject.GetComponent<LableNumAnim>();
                        if (null == anim)
                        {
                            anim = soulResource.description.gameObject.AddComponent<LableNumAnim>();
                        }
                        anim.SetAnimation(soulValue, Level.Instance.PlayerRole.ResourceManager.Soul, 50);

                        TweenScale t = manaIcon.GetComponent<TweenScale>();
                        t.Reset();
                        t.Play(true);
                    }
                    else
                    {
                        soulResource.FillData(string.Empty, null, Level.Instance.PlayerRole.ResourceManager.SoulCapacity, Level.Instance.PlayerRole.ResourceManager.Soul);
                    }

                    // crystal
                    int crystalValue = int.Parse(crystalLabel.text);
                    // Crystals have no bar. The old value is read from crystalLabel itself, and
                    // the label is not rewritten before the comparison.
                    if (crystalValue != Level.Instance.PlayerRole.Crystal)
                    {
                        LableNumAnim anim = crystalLabel.gameObject.GetComponent<LableNumAnim>();
                        if (null == anim)
                        {
                            anim = crystalLabel.gameObject.AddComponent<LableNumAnim>();
                        }
                        anim.SetAnimation(crystalValue, Level.Instance.PlayerRole.Crystal, 50);

                        TweenScale t = crystalIcon.GetComponent<TweenScale>();
                        t.Reset();
                        t.Play(true);
                    }

                    break;
                case MsgUIDefine.onChangeWorker:
                    // Rewritten in the same idle/total form as in Active.
                    workerLabel.text = WorkerManage.Instance.GetLeisureWorker + "/" + WorkerManage.Instance.GetWorkerTotal;
                    break;
                case MsgUIDefine.onReceivedNewClanMessage:
                    newMessage.SetInfo(ViewMsgCenter.GetTotalNewMessageCount());
                    break;
                case MsgUIDefine.onClaimAchievement:
                    RefreshQuestInfo();
                    break;
                case MsgUIDefine.onUnlockAchievement:
                    RefreshQuestInfo();
                    QuestCompletedStretch.StretchOut(Localization.instance.Get("QUEST_ACHIEVEMENT_COMPLETE"));
                    break;
                case MsgUIDefine.onClanStatusChanges:
                    buildingFuncToolBar.RefreshItemsByData();
                    break;
                case MsgUIDefine.onHasNewNotice:
                    // A new-notice message is ignored while the notice label is still stretched
                    // out.
                    if (NoticeCompletedStretch.GetState() == AutoStretchLabel.StretchState.None)
                    {
                        // Notice types 1, 2 and 3 pick the activity, notification and reward
                        // texts. Any other value shows nothing.
                        switch (NoticeDataManager.Instance.NoticeMessageType)
                        {
                            case 1:
                                NoticeCompletedStretch.StretchOut(Localization.instance.Get("NEW_ACTIVITY"));
                                break;
                            case 2:
                                NoticeCompletedStretch.StretchOut(Localization.instance.Get("NEW_NOTIFICATION"));
                                break;
                            case 3:
                                NoticeCompletedStretch.StretchOut(Localization.instance.Get("NEW_REWARD"));
                                break;
                        }
                    }
                    break;
            }
        }
    }

    public bool IsShowQuestIndicator
    {
        get
        {
            // True as soon as one source has something waiting, checked in order: completed common
            // quests, completed timed quests, then unclaimed achievements. False only when all
            // three counts are 0 or less.
            bool isShowQuestIndicator = QuestManager.Instance.CommonQuestCompletCount > 0;
            if (isShowQuestIndicator)
            {
                return true;
            }

            isShowQuestIndicator = QuestManager.Instance.TimeQuestCompletCount > 0;
            if (isShowQuestIndicator)
            {
                return true;
            }

            isShowQuestIndicator = AchievementManager.Instance.NoClaimedAchievement > 0 ;
            if (isShowQuestIndicator)
            {
                return true;
            }

            return false;
        }
    }

    void RefreshQuestInfo()
    {
        QuestIndicator.gameObject.SetActive(IsShowQuestIndicator);
    }

    #endregion

    #region  UI func

    // 点击回血按钮
    private void OnAddHeroHpClick(int idx)
    {
        HeroBase hero = Level.Instance.PlayerRole.CurActiveHero;
        // The cost in crystals comes from the hero's remaining cure time in seconds. The confirm
        // box shows that time formatted by TimerManager.
        if (hero != null && hero.CanSpeedUpCured())
        {
            float restCureTime = hero.GetRestCureTime();//秒
            int needCost = ResourceManager.NeedCostCrystal2Speed(restCureTime);
            // OnAddHeroHpConfirm is the confirm callback and AddHpMsgBoxRefreshFunc the refresh
            // callback. Both recompute the cost from the hero's current remaining time rather than
            // reusing the cost computed here.
            MessageBoxManager.Instance.OpenMessageBoxCost(Localization.instance.Get("SPEED_UP_REGENERATION"), string.Format(Localization.instance.Get("SPEED_UP_REGENERATION_CONFIRM"), TimerManager.SecondFormatToString(System.Convert.ToInt64(restCureTime), 2, false)), needCost.ToString(), "Crystal", OnAddHeroHpConfirm, 0, AddHpMsgBoxRefreshFunc);
        }
    }

    private void RegiestTipEvent()
    {
        // For each button, an existing EventButton is reused, or one is added, before its tip type
        // is registered. This avoids stacking a second component on a button that already has one.
        EventButton eb;

        eb = btnAttack.GetComponent<EventButton>();
        if (eb == null)
        {
            eb = btnAttack.gameObject.AddComponent<EventButton>();
        }
        eb.RegiestTipEvent(TipButtonType.BtnAtk);

        eb = btnAddHeroHp.GetComponent<EventButton>();
        if (eb == null)
        {
            eb = btnAddHeroHp.gameObject.AddComponent<EventButton>();
        }
        eb.RegiestTipEvent(TipButtonType.BtnAddHP);

        eb = btnAddWorker.GetComponent<EventButton>();
        if (eb == null)
        {
            eb = btnAddWorker.gameObject.AddComponent<EventButton>();
        }
        eb.RegiestTipEvent(TipButtonType.BtnAddWorker);

        eb = btnAddShield.GetComponent<EventButton>();
        if (eb == null)
        {
            eb = btnAddShield.gameObject.AddComponent<EventButton>();
        }
        eb.RegiestTipEvent(TipButtonType.BtnAddShield);

        eb = btnSettings.GetComponent<EventButton>();
        if (eb == null)
        {
            eb = btnSettings.gameObject.AddComponent<EventButton>();
        }
        eb.RegiestTipEvent(TipButtonType.BtnSettings);

        eb = btnMessages.GetComponent<EventButton>();
        if (eb == null)
        {
            eb = btnMessages.gameObject.AddComponent<EventButton>();
        }
        eb.RegiestTipEvent(TipButtonType.BtnMessages);

        eb = btnBattleLog.GetComponent<EventButton>();
        if (eb == null)
        {
            eb = btnBattleLog.gameObject.AddComponent<EventButton>();
        }
        eb.RegiestTipEvent(TipButtonType.BtnBattleLog);

        eb = btnInventory.GetComponent<EventButton>();
        if (eb == null)
        {
            eb = btnInventory.gameObject.AddComponent<EventButton>();
        }
        eb.RegiestTipEvent(TipButtonType.BtnInventory);

        eb = btnHeros.GetComponent<EventButton>();
        if (eb == null)
        {
            eb = btnHeros.gameObject.AddComponent<EventButton>();
        }
        eb.RegiestTipEvent(TipButtonType.BtnHero);

        eb = btnStore.GetComponent<EventButton>();
        if (eb == null)
        {
            eb = btnStore.gameObject.AddComponent<EventButton>();
        }
        eb.RegiestTipEvent(TipButtonType.BtnShop);

        eb = btnRank.GetComponent<EventButton>();
        if (eb == null)
        {
            eb = btnRank.gameObject.AddComponent<EventButton>();
        }
        eb.RegiestTipEvent(TipButtonType.BtnFame);

        if (btnNotice != null)
        {
            eb = btnNotice.GetComponent<EventButton>();
            if (eb == null)
            {
                eb = btnNotice.gameObject.AddComponent<EventButton>();
            }
            eb.RegiestTipEvent(TipButtonType.BtnNotice);
        }

        GameObject go;
        // The crystal add button is found as a child named "BtnAdd" under the crystal label's
        // parent. If no such child exists, no tip is registered for it.
        Transform btnAddTrans = crystalLabel.transform.parent.FindChild("BtnAdd");
        go = btnAddTrans != null ? btnAddTrans.gameObject : null;
        if (go != null)
        {
            eb = go.GetComponent<EventButton>();
            if (eb == null)
            {
                eb = go.gameObject.AddComponent<EventButton>();
            }
            eb.RegiestTipEvent(TipButtonType.BtnAddCrystal);
        }

        eb = btnQuest.GetComponent<EventButton>();
        if (eb == null)
        {
            eb = btnQuest.gameObject.AddComponent<EventButton>();
        }
        eb.RegiestTipEvent(TipButtonType.BtnQuest);

        eb = btnVip.GetComponent<EventButton>();
        if (eb == null)
        {
            eb = btnVip.gameObject.AddComponent<EventButton>();
        }
        eb.RegiestTipEvent(TipButtonType.BtnVIP);
    }

    /// <summary>
    /// Keeps an open cost box in step with the hero. While the cure can still be sped up, its price
    /// and message are recomputed from the remaining time. Otherwise the box closes.
    /// </summary>
    private void AddHpMsgBoxRefreshFunc(MessageBoxCost msgbox)
    {
        HeroBase hero = Level.Instance.PlayerRole.CurActiveHero;
        if (hero != null && hero.CanSpeedUpCured())
        {
            float restCureTime = hero.GetRestCureTime();//秒
            int needCost = ResourceManager.NeedCostCrystal2Speed(restCureTime);
            msgbox.submitMsg.text = needCost.ToString();
            msgbox.message.text = string.Format(Localization.instance.Get("SPEED_UP_REGENERATION_CONFIRM"), TimerManager.SecondFormatToString(System.Convert.ToInt64(restCureTime), 2, false));
        }
        else
        {
            msgbox.Close();
        }
    }
    private void OnAddHeroHpConfirm(int idx)
    {
        HeroBase hero = Level.Instance.PlayerRole.CurActiveHero;
        if (hero != null && hero.CanSpeedUpCured())
        {
            float restCureTime = hero.GetRestCureTime();//秒
            // The cost is recomputed at confirm time, so the charge matches the remaining cure
            // time when the player confirms, not when the box opened. Nothing is charged if the
            // hero is gone or can no longer be sped up.
            int needCost = ResourceManager.NeedCostCrystal2Speed(restCureTime);
            hero.SpeedUpCure(needCost);
        }
    }
    #endregion

    #region Backup
    private void OnSaveCityClick(int idx)
    {
        // Asks for confirmation with localized title, text and button labels. Only
        // OnBackupCityConfirm, on OK, performs the backup.
        MessageBoxManager.Instance.OpenMessageBoxOkCancel(
            Localization.instance.Get("TITLE_BACKUP_CITY"),
            Localization.instance.Get("CONFIRM_BACKUP_CITY"),
            Localization.instance.Get("OKAY"),
            Localization.instance.Get("CANCEL"),
            OnBackupCityConfirm,
            0,
            MessageBoxManager.MessageBoxType.OkCancel);

    }

    private void OnBackupCityConfirm(int idx)
    {
        // Backs up the current build layout through the player role.
        Level.Instance.PlayerRole.BackupBuildLayout();
    }
    #endregion


}

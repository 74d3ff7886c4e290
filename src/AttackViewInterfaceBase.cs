/*
 * Drives the battle HUD for an attack scene: the troop, hero and hero-skill drop buttons, the hero
 * HP bar, skill cooldown timers, the building damage meter and the battle countdown. Selections
 * made on the HUD are kept in _selType/_selSubType and passed to SceneAttack.SetSelType, while
 * unit messages from MsgCenter (hero death, skill use, selection change, silence) flow back in
 * through OnUnitMsg and refresh the buttons. A small state machine in _state moves from WaitStart
 * or ViewTarget through StartBattle/StartVictory to BattleComplete and ShowReport, driven by
 * StartViewTarget, StartBattle, GameEnd and ShowBattleReport, with OnUpdate polling the clock each
 * frame. Subclasses supply the battle result, the cancel path and the report by overriding the
 * empty virtual methods.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using MelnoRel.Replays;

using AutoGenerate.Type;

public class AttackViewInterfaceBase : ViewBase
{
    /// <summary>
    /// Battle phases in order; GameEnd and ShowBattleReport compare states with &gt;=, so
    /// reordering the members changes which calls are ignored.
    /// </summary>
    protected enum StateType : int
    {
        WaitStart,
        ViewTarget,
        StartBattle,
        StartVictory,
        BattleEnd,
        BattleComplete,
        ShowReport
    }

    public override float ZPos
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// Troop slots, including the clan slot and padding up to nine entries, built by RefreshData.
    /// </summary>
    public PanelSelDropTypeList dropTroopList;
    /// <summary>
    /// Hero skill buttons; the button index matches the index in GetSkillInfos().
    /// </summary>
    public PanelSelDropTypeList dropHeroSkillList;
    public ItemDropTroopBtn dropHero;

    /// <summary>
    /// Shows the ratio of HP to CurrentMaxHP of the player's hero, refreshed in Active and every
    /// frame in OnUpdate.
    /// </summary>
    public UISlider heroHpBar;

    /// <summary>
    /// Registered in Init with index 0, which routes OnGameEnd to the surrender confirmation.
    /// </summary>
    public ItemButton btnBackHome;

    public UILabel labelEndBattle;
    public UILabel labelTime;
    public UILabel labelTimeTitle;
    /// <summary>
    /// Template skill timer label; Init reuses it as slot 0 and clones it for slot 1.
    /// </summary>
    public UILabel lableSkillTimer;

    public UILabel overallDamage;
    public UISlider damageProgress;

    public UILabel skillHint;
    public Transform skillHintRoot;

    /// <summary>
    /// Sub type of the current selection (troop type or skill type); -1 until something is
    /// selected.
    /// </summary>
    int _selSubType = -1;

    protected SceneAttack _sceneAttack = null;
    /// <summary>
    /// Set once a clan troop has been deployed; GameEnd then tells the server to clear the clan
    /// troops.
    /// </summary>
    protected bool _clanDroped = false;

    /// <summary>
    /// Starts at Num, which none of the switches in this class handle, until a selection arrives.
    /// </summary>
    private UnitManager.SelType _selType = UnitManager.SelType.Num;

    /// <summary>
    /// Hero whose skill durations the timer labels show; set by StartRefreshSkillTimer and read by
    /// RefreshSkillTimer.
    /// </summary>
    private HeroBase _hero = null;
    /// <summary>
    /// Must be set through SetReplay before StartBattle, because entering StartBattle writes
    /// beginTime on it and GameEnd writes endTime.
    /// </summary>
    protected Replay _replay = null;
    /// <summary>
    /// Time.time at which GameEnd ran, used by OnSendReportDel to shorten the delay before the
    /// report.
    /// </summary>
    private float _gameEndStartTime = 0f;

    protected UISprite heroHpSprite = null;
    /// <summary>
    /// Ping-pong white/gray color tween on the HP bar, enabled only while HP is below a quarter.
    /// </summary>
    protected TweenColor _heroHpBarTweener = null;

    /// <summary>
    /// Skill type being timed in each of the two timer slots, or -1 when the slot is idle; index
    /// matches _lableSkillTimer.
    /// </summary>
    private readonly int[] _cdSkillType = new int[] { -1, -1 };
    private readonly UILabel[] _lableSkillTimer = new UILabel[2];

    public bool IsClanDroped
    {
        get { return _clanDroped; }
        set { _clanDroped = value; }
    }

    private List<ItemDataBase> _troopDatas = new List<ItemDataBase>();
    private List<ItemDataBase> _skillDatas = new List<ItemDataBase>();
    /// <summary>
    /// Reused data object for the single hero button, refilled by RefreshData and RefreshSelCount.
    /// </summary>
    private ItemTrainedSlotData _dropHeroData = new ItemTrainedSlotData();

    /// <summary>
    /// Wires the back-home button, prepares both skill timer labels and sets up the HP bar tween in
    /// its disabled state.
    /// </summary>
    protected override void Init()
    {
        base.Init();

        this._sceneAttack = Level.Instance.gameScene as SceneAttack;

        /// 返回home
        this.btnBackHome.SetBtnCallback(0, this.OnGameEnd);

        this.lableSkillTimer.text = string.Empty;
        this._lableSkillTimer[0] = this.lableSkillTimer;

        // The second timer label is cloned from the first and placed under the same parent with
        // the same transform, so both can be moved independently over different skill buttons.
        if (this._lableSkillTimer[1] == null)
        {
            GameObject go = GameObject.Instantiate(this.lableSkillTimer.gameObject) as GameObject;

            if (go != null)
            {
                go.transform.parent = this.lableSkillTimer.transform.parent;
                go.transform.position = this.lableSkillTimer.transform.position;
                go.transform.rotation = this.lableSkillTimer.transform.rotation;
                go.transform.localScale = this.lableSkillTimer.transform.localScale;

                this._lableSkillTimer[1] = go.GetComponent<UILabel>();
            }
        }

        this.IsClanDroped = false;

        NGUITools.SetActive(this.skillHintRoot.gameObject, false);

        // UITweener.Begin starts the tween, so it is disabled right after configuration; OnUpdate
        // enables it only when HP falls below 25%.
        this._heroHpBarTweener = UITweener.Begin<TweenColor>(this.heroHpBar.gameObject, 0.5f);
        this._heroHpBarTweener.style = UITweener.Style.PingPong;
        this._heroHpBarTweener.from = Color.white;
        this._heroHpBarTweener.to = Color.gray;

        this._heroHpBarTweener.enabled = false;

        this.heroHpSprite = this.heroHpBar.foreground.GetComponent<UISprite>();
    }

    protected override bool EnableShowHideAnimation
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Locks the troop, skill and hero buttons while leaving the back-home button usable.
    /// </summary>
    public void DisableAllBtnClickButBackHome()
    {
        this.dropTroopList.SetBtnEnable(false);
        this.dropHeroSkillList.SetBtnEnable(false);
        this.dropHero.SetBtnEnable(false);
    }

    public void EnableAllBtnClick()
    {
        this.dropTroopList.SetBtnEnable(true);
        this.dropHeroSkillList.SetBtnEnable(true);
        this.dropHero.SetBtnEnable(true);
    }

    /// <summary>
    /// Hides the damage meter until StartBattle, then fills the HP bar with the hero's current HP
    /// before the hero is deployed.
    /// </summary>
    public override void Active(bool bSwitchView = true)
    {
        base.Active(bSwitchView);

        this.overallDamage.transform.parent.gameObject.SetActive(false);

        HeroInfo curHeroInfo = Level.Instance.PlayerRole.CurActiveHeroInfo();
        if (curHeroInfo != null && this.heroHpBar != null)
        {
            // Optimizing:
            // Reuse dropedHero object for pre-view
            HeroBase dropedHero = Level.Instance.PlayerRole.Troops.dropedHero;
            // When no hero has been dropped yet, a temporary hero is created from the active
            // HeroInfo and given its equipment, only to read HP and CurrentMaxHP for the bar.
            if (dropedHero == null)
            {
                dropedHero = HeroFactory.CreateHero(Level.Instance.PlayerRole, curHeroInfo.HeroName, Vector3.zero);
                curHeroInfo.CopyTo(dropedHero);

                EquipmentInfo equiInfo = Level.Instance.PlayerRole.InvetoryManager.GetEquipmentInfo(curHeroInfo.EquipmentIndex);
                if (equiInfo != null)
                {
                    dropedHero.EquipmentPackage.AddEquipment(equiInfo);
                }
            }

            if (dropedHero != null)
            {
                // Example: HP 200 with CurrentMaxHP 1000 gives 0.2, below 0.25, so the bar starts
                // flashing; 600 of 1000 gives 0.6 and the tween is stopped with its color reset to
                // white.
                this.heroHpBar.sliderValue = dropedHero.HP / dropedHero.CurrentMaxHP;
                if (this.heroHpBar.sliderValue < 0.25f)
                {
                    this._heroHpBarTweener.enabled = true;
                    this.heroHpSprite.spriteName = "HpColor";
                }
                else
                {
                    this._heroHpBarTweener.color = Color.white;
                    this._heroHpBarTweener.enabled = false;
                    this.heroHpSprite.spriteName = "HpColor";
                }

                // WARNING: Please do not reuse dropedHero object after dropedHero object as begined dropping.
                // If want to reuse dropedHero object, please clone it.
                if (Level.Instance.PlayerRole.Troops.dropedHero == null)
                {
                    dropedHero.Destroy();
                    HeroManager.Clear();
                }
            }
        }
    }

    public override bool IsShowBackground()
    {
        return false;
    }

    protected override bool NeedAnchorUpdate()
    {
        return true;
    }

    protected override void RegisterLister()
    {
        MsgCenter.GUICenter.AddListener(this.OnUnitMsg, MsgInternalDefine.Unit);
    }

    protected override void UnRegisterLister()
    {
        MsgCenter.GUICenter.RemoveListener(this.OnUnitMsg, MsgInternalDefine.Unit);
    }

    /// <summary>
    /// Mirrors a selection made outside the HUD onto the buttons without notifying SceneAttack
    /// again; clan troop selections change nothing here.
    /// </summary>
    public void SyncSelType(UnitManager.SelType selType, int selSubType)
    {
        switch (selType)
        {
            case UnitManager.SelType.Troop:
                this.SelTroop(selSubType);
                break;

            case UnitManager.SelType.Hero:
                this.SelHero();
                break;

            case UnitManager.SelType.HeroSkill:
                this.SelSkill(selSubType);
                break;

            case UnitManager.SelType.ClanTroop:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Rebuilds the troop, hero and skill button data from PlayerRole.Troops and re-applies the
    /// selection. Existing data objects are reused by index so the lists keep their item identity
    /// between refreshes.
    /// </summary>
    public virtual void RefreshData(UnitManager.SelType selType, int selSubType, bool refreshDataFirst = false)
    {
        this._selType = selType;
        this._selSubType = selSubType;

        int selIdx = -1;

        List<DropedTroopInfo> dropedInfos = Level.Instance.PlayerRole.Troops.GetTroopInfos();

        // On the first refresh a default selection is pushed to the scene: the hero if there is
        // one, otherwise troop sub type 1 if any troops were deployed.
        if (refreshDataFirst == true)
        {
            HeroInfo heroInfo = Level.Instance.PlayerRole.Troops.GetHeroInfo();
            if (heroInfo != null)
            {
                selType = UnitManager.SelType.Hero;
                selSubType = Level.Instance.PlayerRole.Troops.GetHeroInfo().HeroName;
                this._sceneAttack.SetSelType(selType, selSubType, true);
            }
            else if (dropedInfos.Count > 0)
            {
                selType = UnitManager.SelType.Troop;
                selSubType = 1;
                this._sceneAttack.SetSelType(selType, selSubType, true);
            }

            if (dropedInfos.Count != 0 || Level.Instance.PlayerRole.Troops.GetClanTroopInfos() != null)
            {
                this.ShowSkillHint(Localization.instance.Get("BATTLE_TIPS_2"));
            }
        }

        for (int i = 0; i < dropedInfos.Count; i++)
        {
            ItemTrainedSlotData data;

            if (i >= this._troopDatas.Count)
            {
                data = new ItemTrainedSlotData();
                this._troopDatas.Add(data);
            }
            else
            {
                data = this._troopDatas[i] as ItemTrainedSlotData;
            }

            if (data != null)
            {
                data.icon = ((TroopName)dropedInfos[i].type).ToString() + "Icon";
                data.count = dropedInfos[i].number;
                data.troopType = dropedInfos[i].type;

                data.lv = dropedInfos[i].lv;

                data.delInfo = this.OnSelTroop;

                // Only a troop slot with units left and a matching type becomes selected; if none
                // matches, selIdx stays -1 and OnSelect(-1) clears the troop highlight.
                if (data.count > 0 && selType == UnitManager.SelType.Troop && selSubType >= 0 && selSubType == data.troopType)
                {
                    selIdx = i;
                }
            }
        }

        // The clan slot goes right after the normal troops at index dropedInfos.Count, with count
        // 1 meaning it has not been used yet.
        if (Level.Instance.PlayerRole.Troops.GetClanTroopInfos() != null)
        {
            ItemTrainedSlotData data;

            if (dropedInfos.Count >= this._troopDatas.Count)
            {
                data = new ItemTrainedSlotData();
                this._troopDatas.Add(data);
            }
            else
            {
                data = this._troopDatas[dropedInfos.Count] as ItemTrainedSlotData;
            }

            if (data != null)
            {
                data.icon = "Allies";
                data.IsClanTroop = true;

                data.count = 1;
                data.troopType = 0;
                data.lv = -1;

                data.delInfo = this.OnSelClan;
            }
        }

        // Pads the troop list to nine entries with empty slots (count -1, troopType -1). Example:
        // three troop types plus a clan slot give four entries, so five empty slots are added.
        for (int i = this._troopDatas.Count; i < 9; i++)
        {
            ItemTrainedSlotData data = new ItemTrainedSlotData();
            data.count = -1;
            data.troopType = -1;

            data.delInfo = this.OnSelTroop;

            this._troopDatas.Add(data);
        }

        this.dropTroopList.btnType = "Troop";
        this.dropTroopList.bFlipInOdd = true;
        this.dropTroopList.RefreshItemsByData(this._troopDatas, false);

        if (selType == UnitManager.SelType.Troop)
        {
            this.dropTroopList.OnSelect(selIdx);
        }

        // dropHero 的替换
        this._dropHeroData.count = 1;
        HeroInfo heroInfo0 = Level.Instance.PlayerRole.Troops.GetHeroInfo();
        if (heroInfo0 == null)
        {
            this._dropHeroData.troopType = -1;
        }
        else
        {
            this._dropHeroData.icon = ((HeroName)heroInfo0.HeroName).ToString() + "Icon";
            this._dropHeroData.troopType = heroInfo0.HeroName;
        }

        // The hero button shows count 0 once the dropped hero has died, and is then never shown as
        // selected.
        bool isHeroDead = (Level.Instance.PlayerRole.Troops.dropedHero != null && Level.Instance.PlayerRole.Troops.dropedHero.isDeadInTroop);
        if (isHeroDead)
        {
            this._dropHeroData.count = 0;
        }
        this._dropHeroData.delInfo = this.OnSelHero;
        this.dropHero.FillData(this._dropHeroData, 0);
        this.dropHero.Select(!isHeroDead && selType == UnitManager.SelType.Hero);

        // Runs on every refresh; RegiestTipEvent reuses an existing EventButton instead of adding
        // another one.
        this.RegiestTipEvent();

        SkillInfo[] skillInfos = Level.Instance.PlayerRole.Troops.GetSkillInfos();
        if (skillInfos != null)
        {
            // Trims cached skill data to the current number of skills so removed skills do not
            // linger on the list.
            if (this._skillDatas.Count > skillInfos.Length)
            {
                this._skillDatas.RemoveRange(skillInfos.Length, (this._skillDatas.Count - skillInfos.Length));
            }

            // Skill counts show as 0 when there is no hero info or the dropped hero is dead, which
            // disables the skill buttons.
            bool isHeroAlive = (Level.Instance.PlayerRole.Troops.GetHeroInfo() != null && !isHeroDead);
            for (int i = 0; i < skillInfos.Length; i++)
            {
                ItemTrainedSlotData data;

                if (i >= this._skillDatas.Count)
                {
                    data = new ItemTrainedSlotData();
                    this._skillDatas.Add(data);
                }
                else
                {
                    data = this._skillDatas[i] as ItemTrainedSlotData;
                }

                if (data != null)
                {
                    data.icon = ((HeroSkill)skillInfos[i].heroSkillType).ToString() + "Icon";
                    data.count = isHeroAlive ? skillInfos[i].skillAvailableCount : 0;
                    data.troopType = skillInfos[i].heroSkillType;

                    data.delInfo = this.OnSelSkill;

                    if (data.count > 0 && selType == UnitManager.SelType.HeroSkill && selSubType >= 0 && selSubType == data.troopType)
                    {
                        selIdx = i;
                    }
                }
            }

            this.dropHeroSkillList.btnType = "Skill";
            this.dropHeroSkillList.bFlipInOdd = false;
            this.dropHeroSkillList.RefreshItemsByData(this._skillDatas, false);
            if (selType == UnitManager.SelType.HeroSkill)
            {
                this.dropHeroSkillList.OnSelect(selIdx);
            }
        }
    }

    /// <summary>
    /// Updates button counts after a unit or skill is used. With reSetSel true it also stores the
    /// new selection and clears the highlight on the other groups; message handlers pass false to
    /// keep the player's current selection.
    /// </summary>
    public void RefreshSelCount(UnitManager.SelType selType, int selSubType, bool reSetSel = true)
    {
        if (reSetSel == true)
        {
            this._selType = selType;
            this._selSubType = selSubType;

            if (this._selType != UnitManager.SelType.Troop && this._selType != UnitManager.SelType.ClanTroop)
            {
                this.dropTroopList.OnSelect(-1);
            }

            if (this._selType != UnitManager.SelType.Hero)
            {
                this.dropHero.Select(false);
            }

            if (this._selType != UnitManager.SelType.HeroSkill)
            {
                this.dropHeroSkillList.OnSelect(-1);
            }
        }

        if (selType == UnitManager.SelType.Troop)
        {
            // Only the first troop slot with the matching type is refreshed, reading the remaining
            // count from GetSoldierNum.
            for (int i = 0; i < this._troopDatas.Count; i++)
            {
                ItemTrainedSlotData data = this._troopDatas[i] as ItemTrainedSlotData;
                if (data != null)
                {
                    if (selSubType >= 0 && selSubType == data.troopType)
                    {
                        data.count = Level.Instance.PlayerRole.Troops.GetSoldierNum(data.troopType);
                        this.dropTroopList.RefreshCount(data, i);
                        break;
                    }
                }
            }
        }
        else if (selType == UnitManager.SelType.ClanTroop)
        {
            // The clan slot can be used once, so its count is set to 0 when the clan troop is
            // deployed.
            for (int i = 0; i < this._troopDatas.Count; i++)
            {
                ItemTrainedSlotData data = this._troopDatas[i] as ItemTrainedSlotData;
                if (data != null && data.IsClanTroop)
                {
                    data.count = 0;
                    this.dropTroopList.RefreshCount(data, i);
                    break;
                }
            }
        }
        else if (selType == UnitManager.SelType.Hero)
        {
            // dropHero 的替换
            this._dropHeroData.count = 1;
            HeroInfo heroInfo0 = Level.Instance.PlayerRole.Troops.GetHeroInfo();
            if (heroInfo0 == null)
            {
                this._dropHeroData.troopType = -1;
            }
            bool isHeroDead = (Level.Instance.PlayerRole.Troops.dropedHero != null && Level.Instance.PlayerRole.Troops.dropedHero.isDeadInTroop);
            if (isHeroDead)
            {
                this._dropHeroData.count = 0;
            }
            this._dropHeroData.delInfo = this.OnSelHero;
            this.dropHero.RefreshCount(this._dropHeroData);
            // Uses the stored _selType rather than the argument, so with reSetSel false the hero
            // stays highlighted only if it was already the selection.
            this.dropHero.Select(!isHeroDead && this._selType == UnitManager.SelType.Hero);

            // A dead hero also zeroes the skill counts by running the HeroSkill branch once; that
            // branch does not recurse.
            if (isHeroDead)
            {
                this.RefreshSelCount(UnitManager.SelType.HeroSkill, selSubType, reSetSel);
            }
        }
        else if (selType == UnitManager.SelType.HeroSkill)
        {
            SkillInfo[] skillInfos = Level.Instance.PlayerRole.Troops.GetSkillInfos();
            if (skillInfos != null)
            {
                bool isHeroDead = (Level.Instance.PlayerRole.Troops.dropedHero != null && Level.Instance.PlayerRole.Troops.dropedHero.isDeadInTroop);

                int selIdx = -1;
                // Same rebuild as in RefreshData, except that only hero death zeroes the counts
                // here.
                if (this._skillDatas.Count > skillInfos.Length)
                {
                    this._skillDatas.RemoveRange(skillInfos.Length, (this._skillDatas.Count - skillInfos.Length));
                }

                for (int i = 0; i < skillInfos.Length; i++)
                {
                    ItemTrainedSlotData data;

                    if (i >= this._skillDatas.Count)
                    {
                        data = new ItemTrainedSlotData();
                        this._skillDatas.Add(data);
                    }
                    else
                    {
                        data = this._skillDatas[i] as ItemTrainedSlotData;
                    }

                    if (data != null)
                    {
                        data.icon = ((HeroSkill)skillInfos[i].heroSkillType).ToString() + "Icon";
                        data.count = isHeroDead ? 0 : skillInfos[i].skillAvailableCount;
                        data.troopType = skillInfos[i].heroSkillType;

                        data.delInfo = this.OnSelSkill;

                        if (data.count > 0 && selType == UnitManager.SelType.HeroSkill && selSubType >= 0 && selSubType == data.troopType)
                        {
                            selIdx = i;
                        }
                    }
                }

                this.dropHeroSkillList.btnType = "Skill";
                this.dropHeroSkillList.bFlipInOdd = false;
                this.dropHeroSkillList.RefreshItemsByData(this._skillDatas, false);
                if (this._selType == UnitManager.SelType.HeroSkill)
                {
                    this.dropHeroSkillList.OnSelect(selIdx);
                }
            }
        }
    }

    /// <summary>
    /// Hero button click: plays one of two select voice clips at random, then selects the hero
    /// locally and in the scene.
    /// </summary>
    private void OnSelHero(int idx)
    {
        if (Level.Instance.PlayerRole.Troops.dropedHero != null)
        {
            // The clip name is built from the lowercase hero name; for a hero named Ninja the two
            // choices are vfx_ninja_select1 and vfx_ninja_select2.
            if (UnityEngine.Random.value > 0.5)
            {
                AudioManager.Instance.PlayClip("vfx_" + Level.Instance.PlayerRole.Troops.dropedHero.HeroName.ToString().ToLower() + "_select1",
                    AudioManager.AudioType.vfx, false, true);
            }
            else
            {
                AudioManager.Instance.PlayClip("vfx_" + Level.Instance.PlayerRole.Troops.dropedHero.HeroName.ToString().ToLower() + "_select2",
                    AudioManager.AudioType.vfx, false, true);
            }
        }

        this.SelHero();
        this._sceneAttack.SetSelType(UnitManager.SelType.Hero, idx, true);
    }

    /// <summary>
    /// Selects only the hero button locally; the hint differs depending on whether the hero is
    /// already on the field.
    /// </summary>
    private void SelHero()
    {
        this._selType = UnitManager.SelType.Hero;
        this._selSubType = 0;

        this.dropHero.Select(true);
        this.dropTroopList.OnSelect(-1);
        this.dropHeroSkillList.OnSelect(-1);

        if (Level.Instance.PlayerRole.Troops.dropedHero != null)
        {
            this.ShowSkillHint(Localization.instance.Get("BATTLE_TIPS_4"));
        }
        else
        {
            this.ShowSkillHint(Localization.instance.Get("BATTLE_TIPS_2"));
        }
    }

    /// <summary>
    /// Troop button click: the list maps the clicked index to a troop type, and negative types are
    /// ignored.
    /// </summary>
    private void OnSelTroop(int idx)
    {
        int type = this.dropTroopList.SelType(idx);
        if (type >= 0)
        {
            if (this.SelTroop(type) == true)
            {
                this._sceneAttack.SetSelType(UnitManager.SelType.Troop, type, true);
            }
        }
    }

    /// <summary>
    /// Highlights the troop type's button and clears the hero and skill highlights; a negative type
    /// changes nothing and returns false.
    /// </summary>
    private bool SelTroop(int type)
    {
        if (type >= 0)
        {
            this._selType = UnitManager.SelType.Troop;
            this._selSubType = type;

            this.ShowSkillHint(Localization.instance.Get("BATTLE_TIPS_2"));

            this.dropHero.Select(false);
            this.dropHeroSkillList.OnSelect(-1);
            this.dropTroopList.OnSelect(this.dropTroopList.SelIdx(type));

            return true;
        }

        return false;
    }

    /// <summary>
    /// The clan slot is stored locally as a Troop selection with sub type -1, while the scene is
    /// told ClanTroop with sub type 0.
    /// </summary>
    private void OnSelClan(int idx)
    {
        this._selType = UnitManager.SelType.Troop;
        this._selSubType = -1;

        this.dropHero.Select(false);
        this.dropHeroSkillList.OnSelect(-1);
        this.dropTroopList.OnSelect(idx);

        this._sceneAttack.SetSelType(UnitManager.SelType.ClanTroop, 0, true);
    }

    /// 技能的操作对象必须是己方英雄
    private void OnSelSkill(int idx)
    {
        if (Level.Instance.AttackRole.Troops.dropedHero != null && Level.Instance.AttackRole.Troops.dropedHero.controller.IsSilence)
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect"
                , Localization.instance.Get("HINT_HERO_SILENCE")
                , LeTextAnimatorManager.Red, true, 0.105f);
            return;
        }

        int type = this.dropHeroSkillList.SelType(idx);
        if (type >= 0)
        {
            if (this.SelSkill(type) == true)
            {
                this._sceneAttack.SetSelType(UnitManager.SelType.HeroSkill, type, true);
            }
        }
    }

    /// <summary>
    /// Returns true when the skill became the selection, or when type is negative, in which case
    /// nothing changes. When there is no dropped hero or the skill cannot be used, a hint is shown,
    /// the scene selection falls back to the hero, and false is returned.
    /// </summary>
    private bool SelSkill(int type)
    {
        if (type >= 0)
        {
            if (Level.Instance.PlayerRole.Troops.dropedHero == null)
            {
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("HINT_CLIENT_DEPLOY_HERO_FIRST"), LeTextAnimatorManager.Red, false, 0f);
                this._sceneAttack.SetSelType(UnitManager.SelType.Hero, type, true);
                return false;
            }
            else
            {
                if (!Level.Instance.PlayerRole.Troops.dropedHero.CanUseSkillByName(type))
                {
                    LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("HINT_CLIENT_SKILL_REACH_ZERO"), LeTextAnimatorManager.Red, false, 0f);
                    this._sceneAttack.SetSelType(UnitManager.SelType.Hero, type, true);
                    return false;
                }
                else
                {
                    string hintContent = null;

                    // The hero's own check may refuse the skill and may supply a hint text; with
                    // no hint the refusal is silent.
                    bool success = Level.Instance.PlayerRole.Troops.dropedHero.OnCheckSelSkill(type, out hintContent);
                    if (success == true)
                    {
                        this.dropHero.Select(false);
                        this.dropTroopList.OnSelect(-1);
                        this.dropHeroSkillList.OnSelect(this.dropHeroSkillList.SelIdx(type));
                    }
                    else
                    {
                        if (hintContent != null)
                        {
                            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", hintContent, LeTextAnimatorManager.Red, false, 0f);
                        }

                        return false;
                    }
                }
            }

            this._selType = UnitManager.SelType.HeroSkill;
            this._selSubType = type;
        }

        return true;
    }

    /// <summary>
    /// Hints appear only while the attack help option from EventState is on; otherwise the call
    /// does nothing.
    /// </summary>
    public void ShowSkillHint(string hint)
    {
        if (!EventState.Instance.GetIsShowAttackHelp)
        {
            return;
        }

        NGUITools.SetActive(this.skillHintRoot.gameObject, true);

        this.skillHint.text = hint;
    }

    public void HideSkillHint()
    {
        NGUITools.SetActive(this.skillHintRoot.gameObject, false);
    }

    // 开始计时
    public void StartRefreshSkillTimer(int skillType, HeroBase hero)
    {
        if (hero == null || hero.GetSkillLastTime(skillType) <= 0)
        {
            return;
        }

        // The skill index picks one of the two timer slots, so it must be 0 or 1.
        int idx = Level.Instance.AttackRole.Troops.GetSkillIdx(skillType);

        Vector3 pos = this.lableSkillTimer.transform.position;
        // The label keeps the template label's x and z and takes the y of that skill's button, so
        // it sits in line with the button.
        pos.y = this.dropHeroSkillList.GetItemPos(skillType).y;
        this._lableSkillTimer[idx].transform.position = pos;

        this._cdSkillType[idx] = skillType;

        this._hero = hero;
    }

    // 中止计时器
    public void StopRefreshSkillTimer(int skillType)
    {
        int idx = Level.Instance.AttackRole.Troops.GetSkillIdx(skillType);
        this._lableSkillTimer[idx].text = string.Empty;

        this._cdSkillType[idx] = -1;
    }

    /// <summary>
    /// Called every frame from OnUpdate; writes the remaining time for each active slot and frees a
    /// slot when its time runs out.
    /// </summary>
    protected void RefreshSkillTimer()
    {
        if (this._hero == null)
        {
            return;
        }

        for (int i = 0; i < this._cdSkillType.Length; i++)
        {
            if (this._cdSkillType[i] == -1)
            {
                continue;
            }

            // While the hero is still waiting for a skill to be dropped, the whole refresh stops
            // for this frame, including any later slot.
            if (this._hero.IsWaitSkillDroped(this._cdSkillType[i]) == true)
            {
                return;
            }

            // Rounded up to whole seconds: 2.3 seconds left shows as 3, and only a value of 0 or
            // less clears the slot.
            long skillTimeLeft = Mathf.CeilToInt(this._hero.GetSkillRestTime((HeroSkill)this._cdSkillType[i]));
            if (skillTimeLeft > 0)
            {
                this._lableSkillTimer[i].text = Localization.instance.Get("BATTLE_TIPS_TIME") + "\n" + TimerManager.SecondFormatToString(skillTimeLeft, 2, false);
            }
            else
            {
                this._lableSkillTimer[i].text = string.Empty;

                this._cdSkillType[i] = -1;
            }
        }
    }

    public void SetReplay(Replay replay)
    {
        this._replay = replay;
    }

    /// <summary>
    /// Index 0 comes from the back-home button and asks for surrender confirmation first; any other
    /// index, such as the 1 passed by OnUpdate when time runs out, ends the game at once.
    /// </summary>
    protected void OnGameEnd(int idx)
    {
        if (idx == 0)
        {
            MessageBoxManager.Instance.OpenMessageBoxOkCancel(
                Localization.instance.Get("HINT_SURRENDER_TITLE"),
                Localization.instance.Get("HINT_SURRENDER_CONTENT"),
                Localization.instance.Get("REMINDER_OK"),
                Localization.instance.Get("REMINDER_CANCEL"),
                OnSurrenderConfirm,
                0,
                MessageBoxManager.MessageBoxType.OkCancel);
        }
        else
        {
            GameEnd();
        }
    }

    public void OnSurrenderConfirm(int idx)
    {
        GameEnd();
    }

    /// <summary>
    /// Delays the report after the server reply: 3 seconds normally, 0.1 seconds if the defender's
    /// target building still exists, minus the time already spent since GameEnd. Example: 1.2
    /// seconds after GameEnd the wait is 1.8 seconds; after 5 seconds it is 0.
    /// </summary>
    protected void OnSendReportDel(int result)
    {
        float lastTime = Time.time - this._gameEndStartTime;
        float waitTime = 3f;
        if (Level.Instance.DefendRole.TargetBuildingExist() == true)
            waitTime = 0.1f;

        waitTime = Mathf.Max(0, waitTime - lastTime);
        // Invoke finds BattleEnd by name, so renaming that method stops the report from appearing
        // without any compile error.
        Invoke("BattleEnd", waitTime);
    }

    /// <summary>
    /// Runs later through Invoke, so it first checks whether the Unity object has been destroyed;
    /// Unity's overloaded == makes a destroyed object compare equal to null.
    /// </summary>
    protected void BattleEnd()
    {
        if (this == null)
            return;

        this.ShowBattleReport();

        // Stage progress is sent only for non-PvP battles on a stage map with a name longer than
        // one character and a non-negative map ID.
        if (!LevelStageConfig.Pvp && !LevelStageConfig.AttackMapName.Equals(string.Empty) && LevelStageConfig.AttackMapName.Length > 1 && LevelStageConfig.AttackMapID >= 0)
        {
            StageLevelSaveData.Instance.SendStageLeveldata(StageLevelSaveData.Instance.GetStageLevelInfo(LevelStageConfig.AttackMapID));
        }
    }

    /// <summary>
    /// Runs at most once: the first call moves _state to ShowReport and later calls return early.
    /// Overrides are expected to call this and show the report.
    /// </summary>
    protected virtual void ShowBattleReport()
    {
        if (this._state >= StateType.ShowReport)
        {
            return;
        }

        MessageBoxManager.Instance.CloseWaitDelBox(this.OnSurrenderConfirm);

        this._state = StateType.ShowReport;
    }

    /// <summary>
    /// 点击 “战斗结束”按钮 后的响应
    /// 
    /// 调用 CaculateBattleResult() 获得报告
    /// </summary>
    public void GameEnd()
    {
        // 关闭等待进入战报界面出现于游戏客户端与服务器端未成功通信的情况下出现的端口阻塞框
        MessageBoxManager.Instance.CloseWaitDelBox(this.OnSurrenderConfirm);

        // Once the battle is complete or the report is shown, later calls only close the wait box,
        // so pressing the button again has no other effect.
        if (this._state >= StateType.BattleComplete)
        {
            return;
        }
        this._gameEndStartTime = Time.time;

        // Must be read before _state becomes BattleComplete, because IsBattleStart reads _state
        // and would then always be false.
        bool isBattleStart = this.IsBattleStart();
        Level.Instance.unitManager.EndBattle();

        this._state = StateType.BattleComplete;

        // 如果战斗还没开始，就直接退出
        if (isBattleStart == false)
        {
            // Ending before the battle started goes to CancelBattle and skips the replay end time,
            // the result calculation and the clan cleanup.
            this.CancelBattle();

            return;
        }

        this._replay.endTime = Level.Instance.levelTime;

        // 客户端计算战斗结果

        this.CaculateBattleResult();

        // 发送Clan协议
        if (this.IsClanDroped == true)
        {
            {
                // Tells the server to clear this player's donated clan troops, then clears them
                // locally as well.
                Message.CgClearClanTroop temp = new Message.CgClearClanTroop(MapDataCollection.PlayerId);
                Debug.Log(temp);
                NetMessageCenter.Instance.SendMessageImmediately(temp);
            }

            Level.Instance.PlayerRole.ClanManager.CleanDonatedSoldiers();
        }
    }

    /// <summary>
    /// 点击 “战斗结束”按钮 时若尚未开始战斗则直接退出战斗场景
    /// </summary>
    public virtual void CancelBattle()
    {
    }

    public virtual void RefreshDropRate()
    {
    }

    /// <summary>
    /// Override point that works out the battle result; GameEnd calls it after stamping the replay
    /// end time.
    /// </summary>
    protected virtual void CaculateBattleResult()
    {
    }

    /// <summary>
    /// Returns the bonus experience for a hero: the value of that hero's XP buff plus the value of
    /// the common hero PvP XP buff, each counted as 0 when absent. Example: with a Swordman buff
    /// worth 20 and a common buff worth 10 the result is 30; a hero name not in the switch gets
    /// only the common part.
    /// </summary>
    protected static float GetHeroExpAddiction(HeroName hero, float originExp)
    {
        float exp = 0f;
        switch (hero)
        {
            case HeroName.Swordman:
                GameBuff bufSworder = GameBuffManager.Instance.GetBuff(BufType.XpEnhanceSwordman);
                if (bufSworder != null)
                {
                    exp = bufSworder.GetTotalEffectValue(originExp);
                }
                break;
            case HeroName.Priest:
                GameBuff bufPriest = GameBuffManager.Instance.GetBuff(BufType.XpEnhancePriest);
                if (bufPriest != null)
                {
                    exp = bufPriest.GetTotalEffectValue(originExp);
                }
                break;
            case HeroName.Ninja:
                GameBuff bufNinja = GameBuffManager.Instance.GetBuff(BufType.XpEnhanceNinja);
                if (bufNinja != null)
                {
                    exp = bufNinja.GetTotalEffectValue(originExp);
                }
                break;
            case HeroName.Mage:
                GameBuff bufMage = GameBuffManager.Instance.GetBuff(BufType.XpEnhanceMage);
                if (bufMage != null)
                {
                    exp = bufMage.GetTotalEffectValue(originExp);
                }
                break;
            case HeroName.Hunter:
                GameBuff bufHunter = GameBuffManager.Instance.GetBuff(BufType.XpEnhanceHunter);
                if (bufHunter != null)
                {
                    exp = bufHunter.GetTotalEffectValue(originExp);
                }
                break;
            case HeroName.Wizzard:
                GameBuff bufWorker = GameBuffManager.Instance.GetBuff(BufType.XpEnhanceWizzard);
                if (bufWorker != null)
                {
                    exp = bufWorker.GetTotalEffectValue(originExp);
                }
                break;

            default:
                exp = 0f;
                break;
        }
        float commonExp;
        GameBuff bufCommon = GameBuffManager.Instance.GetBuff(BufType.HeroPvpExpEnhance);
        if (bufCommon != null)
        {
            commonExp = bufCommon.GetTotalEffectValue(originExp);
        }
        else
        {
            commonExp = 0f;
        }

        return exp + commonExp;
    }

    /// <summary>
    /// Same buff lookup as GetHeroExpAddiction, but adds the rates the buffs report for a base of 1
    /// instead of their values for a given amount.
    /// </summary>
    protected static float GetHeroExpAddictionRate(HeroName hero)
    {
        float exp = 0f;
        switch (hero)
        {
            case HeroName.Swordman:
                GameBuff bufSworder = GameBuffManager.Instance.GetBuff(BufType.XpEnhanceSwordman);
                if (bufSworder != null)
                {
                    exp = bufSworder.GetTotalEffectRate(1f);
                }
                break;
            case HeroName.Priest:
                GameBuff bufPriest = GameBuffManager.Instance.GetBuff(BufType.XpEnhancePriest);
                if (bufPriest != null)
                {
                    exp = bufPriest.GetTotalEffectRate(1f);
                }
                break;
            case HeroName.Ninja:
                GameBuff bufNinja = GameBuffManager.Instance.GetBuff(BufType.XpEnhanceNinja);
                if (bufNinja != null)
                {
                    exp = bufNinja.GetTotalEffectRate(1f);
                }
                break;
            case HeroName.Mage:
                GameBuff bufMage = GameBuffManager.Instance.GetBuff(BufType.XpEnhanceMage);
                if (bufMage != null)
                {
                    exp = bufMage.GetTotalEffectRate(1f);
                }
                break;
            case HeroName.Hunter:
                GameBuff bufHunter = GameBuffManager.Instance.GetBuff(BufType.XpEnhanceHunter);
                if (bufHunter != null)
                {
                    exp = bufHunter.GetTotalEffectRate(1f);
                }
                break;
            case HeroName.Wizzard:
                GameBuff bufWorker = GameBuffManager.Instance.GetBuff(BufType.XpEnhanceWizzard);
                if (bufWorker != null)
                {
                    exp = bufWorker.GetTotalEffectRate(1f);
                }
                break;

            default:
                exp = 0f;
                break;
        }
        float commonExp;
        GameBuff bufCommon = GameBuffManager.Instance.GetBuff(BufType.HeroPvpExpEnhance);
        if (bufCommon != null)
        {
            commonExp = bufCommon.GetTotalEffectRate(1f);
        }
        else
        {
            commonExp = 0f;
        }

        return exp + commonExp;
    }

    /// <summary>
    /// Turns unit messages into HUD refreshes; the null check skips messages that arrive after the
    /// Unity object was destroyed.
    /// </summary>
    private void OnUnitMsg(MsgBase msg)
    {
        if (this == null)
            return;

        MsgUnit msgUnit = msg as MsgUnit;
        if (msgUnit != null)
        {
            switch (msgUnit.msgType)
            {
                case MsgUnitDefine.onHeroDead:
                    // Refreshes the hero slot without resetting the selection; a dead hero also
                    // zeroes the skill counts through RefreshSelCount.
                    this.RefreshSelCount(UnitManager.SelType.Hero, this._selSubType, false);
                    break;
                case MsgUnitDefine.onExecuteSkill:
                case MsgUnitDefine.onSkillCountChanged:
                    this.RefreshSelCount(UnitManager.SelType.HeroSkill, this._selSubType, false);
                    break;
                case MsgUnitDefine.onSelTypeChanged:
                    // Reads the selection back from UnitManager and shows the hero's selection
                    // marker only while the hero is the selection.
                    this.SyncSelType(Level.Instance.unitManager.selType, Level.Instance.unitManager.selSubType);

                    if (Level.Instance.AttackRole.Troops.dropedHero != null)
                    {
                        Level.Instance.AttackRole.Troops.dropedHero.ShowHideSelectedPlat(Level.Instance.unitManager.selType == UnitManager.SelType.Hero);
                    }
                    break;
                case MsgUnitDefine.onSilence:
                    if (Level.Instance.AttackRole.Troops.dropedHero != null)
                    {
                        // Greys out the whole skill list according to the hero's silence state.
                        this.dropHeroSkillList.SetBtnForbid(Level.Instance.AttackRole.Troops.dropedHero.controller.IsSilence);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Per-frame update: damage meter, skill cooldown overlays, countdown and state timeouts, skill
    /// duration timers and the hero HP bar, in that order.
    /// </summary>
    protected override void OnUpdate()
    {
        if (Level.Instance.PlayerRole.Troops == null)
        {
            return;
        }

        float destroyPercent = Level.Instance.DefendRole.BuildingTotalDamagePercent();
        // Example: 0.437 of the buildings destroyed shows as 43%, since the percentage is rounded
        // down.
        this.overallDamage.text = Mathf.FloorToInt(destroyPercent * 100) + "%";
        this.damageProgress.sliderValue = destroyPercent;

        //英雄技能cd
        if (Level.Instance.PlayerRole.Troops.dropedHero != null)
        {
            HeroBase hero = Level.Instance.PlayerRole.Troops.dropedHero;

            SkillInfo[] skills = Level.Instance.PlayerRole.Troops.GetSkillInfos();

            if (skills != null)
            {
                for (int i = 0; i < skills.Length; i++)
                {
                    float restTime = hero.GetBattleSkillCollDownRestTime((HeroSkill)skills[i].heroSkillType);
                    long totalTime = hero.GetBattleSkillCollDownTotalTime((HeroSkill)skills[i].heroSkillType);
                    float cdRate = 0f;
                    if (totalTime > 0)
                    {
                        // Cooldown fill is rest time over total time, for example 3.5 of 10
                        // seconds gives 0.35; a total of 0 gives 0, which also avoids dividing by
                        // zero.
                        cdRate = restTime / (float)totalTime;
                    }
                    this.dropHeroSkillList.UpdateCdProgress(i, cdRate);

                    // A skill with no uses left is disabled on each frame, so other code that
                    // re-enables the list does not leave it clickable.
                    if (skills[i].skillAvailableCount <= 0)
                    {
                        this.dropHeroSkillList.SetBtnEnableSpecific(i, false);
                    }
                }
            }
        }

        // Stays 0 outside PvP and is forced to 0 while an event runs, so the end-time checks below
        // do not fire for any positive _endTime.
        long realSecond = 0;
        if (LevelStageConfig.Pvp == true)
        {
            realSecond = TimerManager.GetSecondFromTodayDateTime();
            this.labelTime.text = TimerManager.SecondFormatToString(Math.Max(0, (int)(this._endTime - realSecond)), 2, false);
        }

        if (EventManage.Instance.GetEventRun == true)
        {
            this.labelTime.text = string.Empty;
            realSecond = 0;
        }

        switch (this._state)
        {
            case StateType.WaitStart:
                // Wait until StartViewTarget is called, then to goto ViewTarget
                break;
            case StateType.ViewTarget:
                // When the scouting countdown ends, the battle starts with a new end time of now
                // plus the configured attack duration.
                if (LevelStageConfig.Pvp == true && realSecond >= this._endTime)
                {
                    this.StartBattle(TimerManager.GetSecondFromTodayDateTime() + BattleLogManager.Instance.AttackLastTime);
                }
                break;
            case StateType.StartBattle:
            case StateType.StartVictory:
                // 战斗结束
                if (LevelStageConfig.Pvp == true && realSecond >= this._endTime)
                {
                    // When time runs out the game ends without the surrender dialog, and the rest
                    // of the frame's work is skipped.
                    this.OnGameEnd(1);
                    return;
                }
                break;
        }

        this.RefreshSkillTimer();

        // 英雄血条

        HeroBase hero1 = Level.Instance.PlayerRole.Troops.dropedHero;
        if (hero1 != null && this.heroHpBar != null)
        {
            this.heroHpBar.sliderValue = hero1.HP / hero1.CurrentMaxHP;
            if (this.heroHpBar.sliderValue < 0.25f)
            {
                this._heroHpBarTweener.enabled = true;
                this.heroHpSprite.spriteName = "HpColor";
            }
            else
            {
                this._heroHpBarTweener.color = Color.white;
                this._heroHpBarTweener.enabled = false;
                this.heroHpSprite.spriteName = "HpColor";
            }
        }
    }

    /// <summary>
    /// True after StartBattle; StartViewTarget resets it to false.
    /// </summary>
    public bool hasStartedBattle
    {
        get {
            return _hasStartedBattle;
        }
    }

    /// <summary>
    /// Begins the pre-battle phase; an end time of 0 or less means no countdown, so the HUD waits
    /// in WaitStart until StartBattle is called.
    /// </summary>
    public void StartViewTarget(long endTime)
    {
        this._hasStartedBattle = false;
        this._endTime = endTime;

        if (this._endTime <= 0)
        {
            this.GotoState(StateType.WaitStart);
        }
        else
        {
            this.GotoState(StateType.ViewTarget);
        }
    }

    /// <summary>
    /// Shows the protected tiles with fixed colors, lets the defender hide traps as needed, then
    /// records the battle end time and switches to StartBattle.
    /// </summary>
    public virtual void StartBattle(long endTime)
    {
        Level.Instance.ProtectRangeTileMap.ShowHideProtectTiles(true, new Color(0.388f, 0.204f, 0f, 0.169f), new Color(0.82f, 0.235f, 0.31f, .506f), 5f, false);
        Level.Instance.DefendRole.HideTrapWhenNeeded();

        this._endTime = endTime;
        this._hasStartedBattle = true;
        this.GotoState(StateType.StartBattle);
    }

    public void StartVictory()
    {
        this.GotoState(StateType.StartVictory);
    }

    /// <summary>
    /// True only during StartBattle or StartVictory; GameEnd uses it to choose between ending a
    /// fought battle and cancelling.
    /// </summary>
    public bool IsBattleStart()
    {
        return this._state == StateType.StartBattle || this._state == StateType.StartVictory;
    }

    public bool IsStartVictory()
    {
        return this._state == StateType.StartVictory;
    }

    public bool IsBattleEnd()
    {
        return this._state == StateType.BattleEnd || this._state == StateType.BattleComplete;
    }

    protected StateType _state = StateType.WaitStart;
    protected long _endTime = 0;
    protected bool _hasStartedBattle = false;
    /// <summary>
    /// Sets the button and countdown labels for the new state before storing it; BattleEnd,
    /// BattleComplete and ShowReport change no labels here, and GameEnd and ShowBattleReport set
    /// _state directly.
    /// </summary>
    protected virtual void GotoState(StateType st)
    {
        switch (st)
        {
            case StateType.WaitStart:
                this.labelEndBattle.text = Localization.instance.Get("BATTLE_INTERFACE_END_BATTLE");
                this.labelTimeTitle.text = string.Empty;
                this.labelTime.text = string.Empty;
                break;
            case StateType.ViewTarget:
                this.labelEndBattle.text = Localization.instance.Get("BATTLE_INTERFACE_END_BATTLE");
                this.labelTimeTitle.text = Localization.instance.Get("BATTLE_INTERFACE_START_BATTLE_COUNT_DOWN");

                // In PvP challenge mode the button reads as surrender already during the scouting
                // countdown.
                if (LevelStageConfig.Pvp == true && LevelStageConfig.pvpMode == LevelStageConfig.PvpMode.Challenge)
                {
                    this.labelEndBattle.text = Localization.instance.Get("BATTLE_INTERFACE_SURRENDER");
                }

                break;
            case StateType.StartBattle:
                // Starts the replay clock; _replay must already be set through SetReplay.
                this._replay.beginTime = Level.Instance.levelTime;

                this.overallDamage.transform.parent.gameObject.SetActive(true);
                this.overallDamage.text = "0%";
                this.labelEndBattle.text = Localization.instance.Get("BATTLE_INTERFACE_SURRENDER");
                if (LevelStageConfig.Pvp == true)
                {
                    this.labelTimeTitle.text = Localization.instance.Get("BATTLE_INTERFACE_END_BATTLE_COUNT_DOWN");
                }
                else
                {
                    this.labelTimeTitle.text = string.Empty;
                }
                break;
            case StateType.StartVictory:
                this.labelEndBattle.text = Localization.instance.Get("BATTLE_INTERFACE_END_BATTLE");
                if (LevelStageConfig.Pvp == true)
                {
                    this.labelTimeTitle.text = Localization.instance.Get("BATTLE_INTERFACE_END_BATTLE_COUNT_DOWN");
                }
                else
                {
                    this.labelTimeTitle.text = string.Empty;
                }
                break;
        }

        this._state = st;
    }

    /// <summary>
    /// Attaches tip handlers to the hero and back-home buttons, adding an EventButton only when one
    /// is missing, since this runs on every RefreshData.
    /// </summary>
    protected virtual void RegiestTipEvent()
    {
        EventButton eventBtnHero = this.dropHero.GetComponent<EventButton>();
        if (eventBtnHero == null)
        {
            eventBtnHero = this.dropHero.gameObject.AddComponent<EventButton>();
        }
        eventBtnHero.RegiestTipEvent(TipButtonType.BtnHeroAtk);

        EventButton eventBtnBackHome = this.btnBackHome.GetComponent<EventButton>();
        if (eventBtnBackHome == null)
        {
            eventBtnBackHome = this.btnBackHome.gameObject.AddComponent<EventButton>();
        }
        eventBtnBackHome.RegiestTipEvent(TipButtonType.BtnEndBattle);

        // While an event runs the back-home button is hidden, so the battle cannot be ended from
        // this HUD.
        if (EventManage.Instance.GetEventRun == true)
        {
            this.btnBackHome.gameObject.SetActive(false);
        }
    }
}

/*
 * Keeps the hero objects belonging to one Role and creates them in three ways: a paid summon that
 * charges the hire cost and finishes in DelOnSummonHero, a free summon, and rebuilding from saved
 * hero info in OnStartWork and RefreshHeroInfo. Each hero created by these paths goes through
 * ContainHeroToShrine, which adds it to _heroList and fires the unlock achievement. Purchases and
 * active-hero changes are queued as network messages on NetMessageCenter. _bWorking makes
 * OnStartWork run only once until Clean, and RefreshHeroInfo adds unknown heroes only after it is
 * set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class HeroSummonManager
{
  private readonly Role myRole;
  private readonly List<HeroBase> _heroList = new List<HeroBase>();

  /// <summary>
  /// DelOnSummonHero reads this when the cost callback runs, so a second SummonHero call before
  /// that callback creates the later type.
  /// </summary>
  private AutoGenerate.Type.HeroName _willSummonedHero; //  只是暂存的中间变量，用来在确认计费的时候保存要召唤的英雄类型
  private bool _bWorking = false;
  public HeroSummonManager(Role role)
  {
    myRole = role;
  }

  public void Clean()
  {
    _heroList.Clear();
    _bWorking = false;
  }

  public List<HeroBase> getHeroList()
  {
    return _heroList;
  }



  /// <summary>
  /// ファイン英雄数据
  /// </summary>
  public HeroInfo GetHeroInfoByType(AutoGenerate.Type.HeroName heroType)
  {
    // Returns the first matching hero's info, or null when none is held.
    foreach (HeroBase hero in _heroList)
    {
      if (hero.HeroName == heroType)
      {
        return hero.Info;
      }
    }
    return null;
  }


  /// <summary>
  /// ファイン英雄对象
  /// </summary>
  public HeroBase GetHeroByType(AutoGenerate.Type.HeroName heroType)
  {
    return _heroList.Find((HeroBase tmp) => { return tmp.HeroName == heroType; });
  }




  // 召唤英雄，需要英雄类型
  public void SummonHero(AutoGenerate.Type.HeroName heroName)
  {
    _willSummonedHero = heroName;
    AutoGenerate.Data.AllHeroSettingsProperty allHeroSettingsProperty = CharacterDefineData.Instance.Manager.AllHeroSettingsPropertyData.GetPropertyByKeyName(heroName);
    AutoGenerate.Type.CostType costType = allHeroSettingsProperty.HireCostType;
    Int32 costValue = allHeroSettingsProperty.HireCost;
    // The cost type picks which resource pays; a cost type with no case here charges nothing and
    // never calls DelOnSummonHero.
    switch (costType)
    {
      case AutoGenerate.Type.CostType.Gold:

        getRole().ResourceManager.GoldCost(costValue, true, DelOnSummonHero);
        break;

      case AutoGenerate.Type.CostType.Mana:


        getRole().ResourceManager.ManaCost(costValue, true, DelOnSummonHero);

        break;

      case AutoGenerate.Type.CostType.Crystal:
        // The shared crystal cost context is set to a normal event with no special cost type
        // before charging.
        ResourceManager.costCrystalsContex.costEventType = Message.RecordMessageEncoder.CostCrystalsEventType.normal;
        ResourceManager.costCrystalsContex.normalCostType = Message.RecordMessageEncoder.CostCrystalsType.none;
        getRole().ResourceManager.CrystalCost(costValue, DelOnSummonHero);
        break;
    }

  }

  /// <summary>
  /// Queues a CG_BUY_HERO message carrying the hero's HireCost and a copy of its info; it is not
  /// flushed here.
  /// </summary>
  private void SummonHero(HeroBase hero)
  {
    AutoGenerate.Data.AllHeroSettingsProperty allHeroSettingsProperty = CharacterDefineData.Instance.Manager.AllHeroSettingsPropertyData.GetPropertyByKeyName(hero.HeroName);

    int crystalCost = allHeroSettingsProperty.HireCost;
    Message.CgBuyHero msg = (Message.CgBuyHero)Message.MessageFactory.NewMessage(Message.MessageType.CG_BUY_HERO);
    msg.PlayerId = MapDataCollection.PlayerId;
    msg.CostValue = crystalCost;
    msg.HeroInfo = new Message.RecordHeroInfoMacro();
    hero.Info.CopyTo(msg.HeroInfo);
    NetMessageCenter.Instance.AddMessage(msg);
  }


  public void SummonHeroFree(AutoGenerate.Type.HeroName heroName, int level)
  {
    Role role = getRole();

    Vector3 pos = Vector3.zero;
    // The hero is registered and made active, then looked up again by type, which returns the
    // first hero of that type in the list, before levelling it once, zeroing exp, resuming skill
    // recharge and refilling skill 0.
    HeroBase hero = HeroFactory.CreateHero(role, (int)heroName, pos);
    if (hero == null)
    {
      return;
    }
    ContainHeroToShrine(hero);

    role.currentActiveHeroName = (int)hero.HeroName;



    hero = GetHeroByType(heroName);
    hero.LevelUp(false);
    hero.CurrentExp = 0;

    hero.PauseSkillRecharge = false;
    hero.updateSkillCollDown();


    hero.SetSkillAvalableCount(0, hero.GetBufferedSkillMaxvAilableCount(0), false);


    SummonHero(hero);


    // Both the purchase and the active-hero change are queued for the server.
    Message.CgChangeActiveHero msg = (Message.CgChangeActiveHero)Message.MessageFactory.NewMessage(Message.MessageType.CG_CHANGE_ACTIVE_HERO);
    msg.PlayerId = MapDataCollection.PlayerId;
    msg.CurrentActiveHeroName = getRole().currentActiveHeroName;
    NetMessageCenter.Instance.AddMessage(msg);



  }

  public bool ExistHero(AutoGenerate.Type.HeroName heroName)
  {
    int ret = _heroList.FindIndex((HeroBase tmp) => { return tmp.HeroName == heroName; });
    return ret >= 0;
  }

  private void DelOnSummonHero()
  {

    Vector3 pos = Vector3.zero;
    Role role = getRole();
    // Runs as the cost callback and builds the hero type saved by SummonHero; a null hero from the
    // factory stops here with the cost already charged.
    HeroBase hero = HeroFactory.CreateHero(getRole(), (int)_willSummonedHero, pos);


    if (hero == null)
    {
      return;
    }


    NativeBridges.LogEventWithParam(UserLogEventDefine.HIRED, "Type", hero.HeroName.ToString());

    // Outside an event run the purchase is queued, and a level save is sent only for gold or mana
    // costs.
    if ( ! EventManage.Instance.GetEventRun )
    {
      SummonHero(hero);
      AutoGenerate.Data.AllHeroSettingsProperty allHeroSettingsProperty = CharacterDefineData.Instance.Manager.AllHeroSettingsPropertyData.GetPropertyByKeyName(hero.HeroName);
      if (allHeroSettingsProperty.HireCostType != AutoGenerate.Type.CostType.Crystal)
      {
        Level.Instance.LevelSave2Server();
      }
    }

 

    ContainHeroToShrine(hero);

    role.currentActiveHeroName = (int)hero.HeroName;

    // Records the new active hero in the map changeset and flushes it.
    MapChangesetCollection.Instance().SetChangeValueInt(MapChangesetCollection.ChangestValueType.equipIdx, role.currentActiveHeroName, -1);
    MapChangesetCollection.Instance().Flush2();


    MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.SummonSuccess));

    hero.Move2Camp(true);


    hero.ApplyBuff();

    // If the hero that summoned margin, set at the camp other heroes had been withdrawn
    foreach (HeroBase h in HeroManager.getHeroList())
    {
      if (h.HeroName == _willSummonedHero)
      {
        continue;
      }
      else
      {
        if (h.isVisiable)
        {
          h.Move2Shrine();
        }
      }
    }
    hero.controllerHero.SetIsInHome(true);
    AudioManager.Instance.PlayClip("vfx_" + hero.HeroName.ToString().ToLower() + "_HireAndAssign_Successful", AudioManager.AudioType.vfx, false, false);

    // Queued messages are sent only outside an event run, matching the purchase check above.
    if (!EventManage.Instance.GetEventRun)
    {
      NetMessageCenter.Instance.Flush();
    }
  }

  private HeroBase ReAddHeroUnsafe(int type)
  {
    Vector3 pos = Vector3.zero;
    HeroBase hero = HeroFactory.CreateHero(getRole(), type, pos);
    // ContainHeroToShrine ignores null, so registering before the null check is harmless.
    ContainHeroToShrine(hero);
    if (hero == null)
    {
      return null;
    }

    // The active hero stays at the camp; any other hero is placed at the camp and then sent to the
    // shrine.
    if (hero.Role.currentActiveHeroName == (int)hero.HeroName)
    {
      hero.Move2Camp(true);
    }
    else
    {
      hero.Move2Camp(true);
      hero.Move2Shrine();
    }

    return hero;
  }

  public void ContainHeroToShrine(HeroBase hero)
  {
    if (hero != null)
    {
      _heroList.Add(hero);
      // The achievement receives the list size after the add, so the first hero reports 1.
      AchievementManager.Instance.TriggerAchievement(AutoGenerate.Type.TriggerType.UnlockHero, _heroList.Count, "Any");// event
    }
  }



  public  void UpdateSkillCollDown()
  {
    for (int i = 0; i < _heroList.Count; i++)
    {
      if (_heroList[i] != null)
      {
        _heroList[i].updateSkillCollDown();
      }

    }
  }
  // after the enter the view will create hero instance

  public  void OnStartWork()
  {
    if (_bWorking)
    {
      return;
    }

    // Rebuilds each saved hero from the role's info list, skipping types the factory cannot
    // create.
    for (int i = 0; i < myRole.HeroInfoList.Count; ++i)
    {
      HeroBase hero = ReAddHeroUnsafe(myRole.HeroInfoList[i].HeroName);
      if (hero == null)
      {
        continue;
      }

      myRole.HeroInfoList[i].CopyTo(hero);

      // Level-up achievements fire only in building mode or for the player's own role.
      if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building || Level.Instance.PlayerRole == myRole)
      {
        AchievementManager.Instance.TriggerAchievement(AutoGenerate.Type.TriggerType.LevelUpHero, hero.HeroLevel, "Any");
      }

      // Heroes saved with 0 or less HP come back with 1 HP.
      if (hero.HP <= 0)
      {
        hero.HP = 1;
      }

      hero.controllerHero.SetIsInHome(true);
    }

    _bWorking = true;
  }

  public  void RefreshHeroInfo(HeroInfo heroInfo)
  {
    bool bFind = false;
    // A held hero of the same type simply takes the new info.
    foreach (HeroBase hero in _heroList)
    {
      if ((int)hero.HeroName == heroInfo.HeroName)
      {
        bFind = true;
        heroInfo.CopyTo(hero);
        break;
      }
    }
    // An unknown type is created only after OnStartWork; before that its info is dropped.
    if (_bWorking && !bFind)
    {
      HeroBase hero = ReAddHeroUnsafe(heroInfo.HeroName);
      if (hero != null)
      {
        heroInfo.CopyTo(hero);

        if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building || Level.Instance.PlayerRole == myRole)
        {
          AchievementManager.Instance.TriggerAchievement(AutoGenerate.Type.TriggerType.LevelUpHero, hero.HeroLevel, "Any");
        }

        if (hero.HP <= 0)
        {
          hero.HP = 1;
        }

        hero.controllerHero.SetIsInHome(true);

      }
    }
  }

  private Role getRole()
  {
    return myRole;
  }
}

using AutoGenerate.Data;
using UnityEngine;

/// <summary>
/// The attack menu of the village: find a player to loot, search an arena challenge, or play the
/// next PvE stage.
/// </summary>
[AddComponentMenu("UI/Views/ViewStageMenu")]
class ViewStageMenu : ViewBase
{
    public ItemButton FindButton;
    public ItemButton ChallengeButton;
    public ItemButton StageButton;
    public UILabel labelSearchCost;
    public UILabel labelChallengeCount;
    public UILabel labelStageName;

    private PVEConfigs _nextStage;

    protected override void Init()
    {
        base.Init();
        FindButton.SetBtnCallback(0, OnFind);
        ChallengeButton.SetBtnCallback(0, OnChallenge);
        StageButton.SetBtnCallback(0, OnStage);
    }

    /// <summary>
    /// The challenge needs a built arena and a challenge left; the stage button shows the first
    /// stage not finished yet, or the last stage once all are finished.
    /// </summary>
    public override void RefreshView()
    {
        base.RefreshView();

        Role role = Level.Instance.PlayerRole;
        labelSearchCost.text = BattleLogManager.GetMatchCost().ToString();
        labelChallengeCount.text = role.ChallengeCount + "/" + role.MaxChallengCount;
        ChallengeButton.SetButtonEnable(role.BuildingArena != null && role.BuildingArena.BuildingLevel > 0 && role.ChallengeCount > 0);

        _nextStage = null;
        foreach (PVEConfigs stage in CharacterDefineData.Instance.Manager.PVEConfigsData.PVEConfigsList)
        {
            _nextStage = stage;
            if (!StageLevelSaveData.Instance.GetStageLevelInfo(stage.LevelID - 1).IsFinish)
            {
                break;
            }
        }
        StageButton.gameObject.SetActive(_nextStage != null);
        if (_nextStage != null)
        {
            labelStageName.text = Localization.instance.Get(_nextStage.MapName);
        }
    }

    void OnFind(int idx)
    {
        QuestGotoHelp.HideArrow();
        BattleLogManager.Instance.MatchPlayer();
    }

    void OnChallenge(int idx)
    {
        QuestGotoHelp.HideArrow();
        BattleLogManager.Instance.MatchChallengePlayer();
    }

    /// <summary>
    /// A PvE stage is a map file under MapData. The stage index is the table's LevelID less one,
    /// the index SceneAttack saves the stars under.
    /// </summary>
    void OnStage(int idx)
    {
        if (_nextStage == null)
        {
            return;
        }
        QuestGotoHelp.HideArrow();
        LevelStageConfig.Pvp = false;
        LevelStageConfig.AttackMapID = _nextStage.LevelID - 1;
        LevelStageConfig.AttackMapName = _nextStage.MapName;
        LevelStageConfig.StageLevelEventID = _nextStage.EventID;
        Level.OnAttack();
    }
}

using System.Collections.Generic;
using Message;

/// <summary>
/// The campaign progress of the player: one StageLevelInfo a stage, the production bonus earned
/// by three-star stages, and whether the stage barrier was made. Loaded from the role record and
/// sent back to the server stage by stage (CgRecordStageLevelInfo 110).
/// </summary>
public class StageLevelSaveData
{
    private static StageLevelSaveData _instance;

    public static StageLevelSaveData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new StageLevelSaveData();
            }
            return _instance;
        }
    }

    private readonly List<StageLevelInfo> _stageLevelInfoList = new List<StageLevelInfo>();
    private readonly StageBuildingRes _buildingRes = new StageBuildingRes();
    private bool _createdBarrier;

    public float GoldAdditionProduction;
    public float EnergyAdditionProduction;

    private StageLevelSaveData()
    {
    }

    public List<StageLevelInfo> StageLevelInfoList
    {
        get { return _stageLevelInfoList; }
    }

    public List<StageLevelInfo> SetStageLevelInfoList
    {
        get { return _stageLevelInfoList; }
    }

    public bool GetCreatedBarrier
    {
        get { return _createdBarrier; }
    }

    public bool SetCreatedBarrier
    {
        set { _createdBarrier = value; }
    }

    /// <summary>
    /// The stage's info; a stage never played gets a new empty one.
    /// </summary>
    public StageLevelInfo GetStageLevelInfo(int levelId)
    {
        foreach (StageLevelInfo info in _stageLevelInfoList)
        {
            if (info.LevelID == levelId)
            {
                return info;
            }
        }
        StageLevelInfo newInfo = new StageLevelInfo();
        newInfo.LevelID = levelId;
        _stageLevelInfoList.Add(newInfo);
        return newInfo;
    }

    public void LoadStageLeveldata(RecordStageLevelInfoMacro[] macros)
    {
        _stageLevelInfoList.Clear();
        foreach (RecordStageLevelInfoMacro macro in macros)
        {
            StageLevelInfo info = new StageLevelInfo();
            info.LevelID = macro.Uid;
            info.StarNumber = macro.StarNumber;
            info.IsFinish = macro.IsFinish;
            info.IsPlay = macro.IsPlay;
            info.Gole = macro.Gold;
            info.Mana = macro.Mana;
            info.LevelEventIsGetEquip = macro.IsGetEquip;
            _stageLevelInfoList.Add(info);
        }
    }

    public void SendStageLeveldata(StageLevelInfo info)
    {
        RecordStageLevelInfoMacro macro = new RecordStageLevelInfoMacro(info.LevelID, info.StarNumber, info.IsFinish, info.Gole, info.Mana, info.IsPlay, info.LevelEventIsGetEquip);
        NetMessageCenter.Instance.AddMessage(new CgRecordStageLevelInfo(MapDataCollection.PlayerId, info.LevelID, 1, macro));
    }

    /// <summary>
    /// Gives the stage's buildings what was left in them the last time it was played.
    /// </summary>
    public void LoadBuildingRes()
    {
        _buildingRes.LoadBuildingRes();
    }

    /// <summary>
    /// Keeps what is left in the stage's buildings after this battle, for the next one.
    /// </summary>
    public void SaveSaveBuildingRes()
    {
        _buildingRes.SaveBuildingRes();
        if (LevelStageConfig.AttackMapID >= 0)
        {
            GetStageLevelInfo(LevelStageConfig.AttackMapID).IsPlay = true;
        }
    }
}

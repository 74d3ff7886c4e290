/*
 * Implements the alliance center building, whose per-level numbers come from the
 * AllianceCenterProperty tables keyed by level. Upgrade values read the row for the next level,
 * and HP treats level 0 as 0. It keeps a pooled clan info widget matched to the role's clan:
 * ChangeAlliance creates or drops it when work starts, the Position setter and OnMove keep it at
 * the building center, and Dismantle and HideAllTips return it to the pool. Each SubUpdate shows a
 * "Request" status hint while unselected and while a donation request is possible, and hides it
 * otherwise.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using SolroVel;
using UnityEngine;
using Random = System.Random;


//部落联盟中心
public class BuildingAllianceCenter : BuildingBase
{
    protected ItemClanInfo _itemClanInfo;
    protected ItemSprite _emptyStatus;

    private bool _showStatus;

    public BuildingAllianceCenter(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize)
        : base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {
    }

    #region 属性
    /// <summary>
    /// Reads the row for BuildingLevel + 1, so a level-2 building reports row 3's required main
    /// level.
    /// </summary>
    public override int UpgradeRequireMainLevel
    {
        get
        {
            return CharacterDefineData.Instance.Manager.AllianceCenterPropertyData.GetPropertyByKeyName(BuildingLevel + 1)
                .MainBuildingLv;
        }
    }

    public override int LevelMax
    {
        get
        {
            // The maximum level equals the number of rows in the property list.
            return CharacterDefineData.Instance.Manager.AllianceCenterPropertyData.AllianceCenterPropertyList.Count;
        }
    }

    protected override int GetHpMax
    {
        get 
        {
            // A level-0 building reports 0 HP instead of reading a table row.
            if (BuildingLevel == 0)
                return 0;
            return  CharacterDefineData.Instance.Manager.AllianceCenterPropertyData.GetPropertyByKeyName(BuildingLevel).Hitpoints;
        } 
        
    }

    public override int UpgradingCostGold
    {
        get
        {
            return
                CharacterDefineData.Instance.Manager.AllianceCenterPropertyData.GetPropertyByKeyName(BuildingLevel + 1)
                    .UpgradingCostGold;
        }
    }

    public override int UpgradingCostMana
    {
        get
        {
            // This building never costs mana to upgrade.
            return 0;
        }
    }

    public override int UpgradingTime
    {
        get
        {
            return CharacterDefineData.Instance.Manager.AllianceCenterPropertyData.GetPropertyByKeyName(BuildingLevel+1).UpgradingTime;
        }
    }

    public AllianceCenterProperty GetPropertyData(int level)
    {
        return
                CharacterDefineData.Instance.Manager.AllianceCenterPropertyData.GetPropertyByKeyName(
                    level);
    }

    public override int EXP
    {
        get
        {
            // Uses BuildingLevelNoneZero instead of BuildingLevel, as do all of the size and
            // layout properties below.
            return
                CharacterDefineData.Instance.Manager.AllianceCenterPropertyData.GetPropertyByKeyName(
                    BuildingLevelNoneZero).Exp;
        }
    }

    public AllianceCenterSizeProperty GetSizePropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.AllianceCenterSizePropertyData.GetPropertyByKeyName(level);
    }

    //建筑图片的x长度
    public override float ScaleX
    {
        get 
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ScaleX;
        }
    }

    //建筑图片的y长度
    public override float ScaleY
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ScaleY;
        }
    }

    //建筑阴影的x长度
    public override float ShadowScaleX
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleX;
        }
    }

    //建筑阴影的y长度
    public override float ShadowScaleY
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleY;
        }
    }

    //建筑阴影的x坐标
    public override float ShadowPosX
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosX;
        }
    }

    //建筑阴影的y坐标
    public override float ShadowPosY
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosY;
        }
    }

    //建筑阴影的z坐标
    public override float ShadowPosZ
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosZ;
        }
    }

    //建筑图片的x坐标
    public override float PosX
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).PosX;
        }
    }

    //建筑图片的y坐标
    public override float PosY
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).PosY;
        }
    }

    //建筑图片的z坐标
    public override float PosZ
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).PosZ;
        }
    }
    #endregion

    public override bool CanMove()
    {
        // It can be moved only once its level is above 0, and CanRemove below always forbids
        // removal.
        return BuildingLevel > 0;
    }


    public override bool CanRemove()
    {
        return false;
    }

    //最大造兵次数
    public int GetMaxDonateCount(int level = -1)
    {
        // The default of -1 means the current level. For example, a call with no argument at level
        // 3 returns row 3's TroopCapacity.
        if (level == -1)
        {
            level = BuildingLevel;
        }
        return CharacterDefineData.Instance.Manager.AllianceCenterPropertyData.GetPropertyByKeyName(level).TroopCapacity;
    }

    //捐兵数量
    public int CurrentDonateCount
    {
        // Read from the local player's clan manager, not from this building's role.
        get { return Level.Instance.PlayerRole.ClanManager.CurrentDonateCount; }
    }

    public override Vector3 Position
    {
        get { return base.Position; }
        // Keeps the clan widget at the building center whenever the position is set.
        set
        {
            base.Position = value;
            if (_itemClanInfo)
            {
                _itemClanInfo.transform.position = CenterPostion;
            }
        }
    }

    public override void OnMove(Vector3 trans)
    {
        if (IsDestroyed())
        {
            return;
        }
        base.OnMove(trans);
        if (_itemClanInfo)
        {
            _itemClanInfo.transform.position = CenterPostion;
        }
    }

    public override void StartWork()
    {
        base.StartWork();
        ChangeAlliance();
    }

    public override void Dismantle()
    {
        base.Dismantle();
        if (_itemClanInfo)
        {
            // Returns the widget to the "ui/AllianceInfo" pool, the same key it was created from.
            ObjectPoolManager.Instance.RemoveObject("ui/AllianceInfo", _itemClanInfo.gameObject);
        }
    }

    protected override void HideAllTips()
    {
        base.HideAllTips();
        if (_itemClanInfo)
        {
            ObjectPoolManager.Instance.RemoveObject("ui/AllianceInfo", _itemClanInfo.gameObject);
        }
    }

    /// <summary>
    /// With a clan, it creates the widget on first use and refreshes its position, icon and name.
    /// Without one, it returns any existing widget to the pool and clears the reference.
    /// </summary>
    public void ChangeAlliance()
    {
        if (_role.ClanManager.HasClan())
        {
            if (_itemClanInfo == null)
            {
                GameObject o = ObjectPoolManager.Instance.CreateObject("ui/AllianceInfo");
                _itemClanInfo = o.GetComponentInChildren(typeof(ItemClanInfo)) as ItemClanInfo;
                Level.Instance.AttachGameUI(_itemClanInfo.transform);
                o.transform.localScale = Vector3.one;
            }
            _itemClanInfo.transform.position = CenterPostion;
            _itemClanInfo.clanIcon.spriteName   = _role.ClanManager.ClanIconSpriteName;
            _itemClanInfo.clanName.text         = _role.ClanManager.ClanName;
        }
        else if(_itemClanInfo!= null)
        {
            ObjectPoolManager.Instance.RemoveObject("ui/AllianceInfo", _itemClanInfo.gameObject);
            _itemClanInfo = null;
        }
    }

    public override void ShowBuildingInfo(bool bShow)
    {
        base.ShowBuildingInfo(bShow);
        if (_itemClanInfo == null)
        {
            return;
        }
        // Only the clan name is blanked when info is hidden, while the icon stays.
        if (bShow)
        {
            _itemClanInfo.clanName.text = _role.ClanManager.ClanName;
        }
        else
        {
            _itemClanInfo.clanName.text = string.Empty;
        }
    }

    protected override void SubUpdate()
    {
        base.SubUpdate();
        // Shows the request hint only while the building is unselected, the role has a clan and a
        // donation can be requested.
        if(!_isSelected&&  _role.ClanManager.HasClan() && _role.ClanManager.CanRequestDonate()) 
        {
            ShowEmpty();
        }
        else
        {
            HideEmpty();
        }
    }
    
    /// <summary>
    /// Returns early without a hint manager. The first call builds a pooled FullStatus sprite
    /// filled with "Request", adds it as the BuildingStatus hint, sorts and shows it. Later calls
    /// only reshow it when it is inactive.
    /// </summary>
    void ShowEmpty()
    {
        if (_topHintManager == null)
        {
           return;
        }
        if (_emptyStatus == null)
        {
            GameObject o = ObjectPoolManager.Instance.CreateObject("ui/FullStatus");
            Level.Instance.AttachGameUI(o.transform);
            _emptyStatus               = o.GetComponentInChildren(typeof(ItemSprite)) as ItemSprite;
            _emptyStatus.FillData("Request");
            _topHintManager.Add(o, TopHintType.BuildingStatus, 4);
            _topHintManager.Sort();
            _topHintManager.Show(TopHintType.BuildingStatus);
            _topHintManager.RePosition();

            _emptyStatus.transform.localScale = Vector3.one;
        }
        else
        {
            if(_emptyStatus && !_emptyStatus.gameObject.activeSelf)
            {
                _topHintManager.Show(TopHintType.BuildingStatus);
                _topHintManager.RePosition();
            }
            
        }
    }

    void HideEmpty()
    {
        // Hides the hint only when it exists and is active.
        if (_emptyStatus && _emptyStatus.gameObject.activeSelf)
            _topHintManager.Hide(TopHintType.BuildingStatus);
    }
}

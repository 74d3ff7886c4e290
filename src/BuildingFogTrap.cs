/*
 * Sets up a trap building that shows a flat shadow and, outside building and editor modes, a fog
 * particle effect for the current scene in place of its sprite. CreateSpriteAnimation runs the
 * base setup, attaches the shadow under the block tile and, during play, hides the sprite and
 * spawns the fog. HideFog later stops that fog and hides the shadow. Every stat is read from the
 * fog trap property table keyed by level, while all size and offset overrides return zero.
 */
using UnityEngine;
using AutoGenerate.Data;
using System;

class BuildingFogTrap : BuildingTrap
{
    public BuildingFogTrap(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize)
        :base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {
    }
    
    protected override void CreateSpriteAnimation()
    {
        // Base setup runs first, and the shadow and fog below are added on top of what it creates.
        base.CreateSpriteAnimation();
        
        float cellScale = SceneMapConfig.buildCellSize;
        _actorShadow = Resources.Load(ActorShadowPathName) as GameObject;
        _actorShadow = UnityEngine.Object.Instantiate(_actorShadow) as GameObject;
        tk2dAnimatedSprite shadowSprite = _actorShadow.GetComponent("tk2dAnimatedSprite") as tk2dAnimatedSprite;
        // Scaled to three build cells on each axis, e.g. a cell size of 0.5 gives a scale of 1.5.
        shadowSprite.scale = new Vector3(3 * cellScale, 3 * cellScale);
        // A 270-degree turn about X turns the sprite from the XY plane into the XZ plane.
        _actorShadow.transform.rotation = Quaternion.Euler(270, 0, 0);
        _actorShadow.transform.parent = _blockTile.Root.gameObject.transform;
        // Parenting and zeroing the local position put the shadow at the tile root before the
        // world-space offsets below are applied.
        _actorShadow.transform.localPosition = new Vector3(0, 0, 0);
        
        //设置影子位置，并前移一个像素，防止阴影相交导致的Z Buffer抖动
        Vector3 nowPosition = _actorShadow.transform.position;
        // Fixed world offsets of -0.46 on X and -0.67 on Z shift the shadow away from the tile
        // root.
        nowPosition.x -= 0.46f;
        nowPosition.z -= 0.67f;
		
        shadowSprite.Play("shadow3", 1);
        // The offset position is written back only here, after the clip starts, with the extra
        // 5-unit shift along the camera's forward axis added.
        _actorShadow.transform.position = nowPosition + Camera.mainCamera.transform.forward * 5;
        
        
        // In every mode except building and editor, the trap sprite is hidden and a fog effect
        // takes its place; in those two modes the sprite stays and no fog is created.
        if(Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Building && Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Editor)
        {
            animatedSprite.gameObject.SetActiveRecursively(false);
        	// The prefab name is built from the current scene name in lower case, with a "_low"
        	// suffix for any quality setting other than High.
        	if(ConfigManager.Instance.QualitySetting == ConfigManager.QualityLevel.High)
        	{
            	Attachment = Resources.Load(BuildingFxPath + "blackfog_" + ConfigManager.Instance.NowScene.ToString( ).ToLower()) as GameObject; 

        	}
        	else
        	{
            	Attachment = Resources.Load(BuildingFxPath + "blackfog_" + ConfigManager.Instance.NowScene.ToString( ).ToLower() + "_low") as GameObject; 

        	}

            // If no prefab exists for this scene and quality, nothing is spawned and isAttached is
            // left unchanged.
            if (Attachment != null)
            {
                // Spawned with the camera's rotation so it faces the view, then moved 500 units
                // from the sprite back toward the camera along the camera's forward axis, placing
                // it between the camera and the trap.
                Attachment = UnityEngine.Object.Instantiate(Attachment, Vector3.zero, Camera.mainCamera.transform.rotation) as GameObject;
                isAttached = true;
                    Attachment.transform.position = animatedSprite.transform.position - Camera.mainCamera.transform.forward * 500;
            }
            
        }
              
    }
    
    /// <summary>
    /// Stop(true) also stops child particle systems, and a playbackSpeed of 5 makes particles
    /// already emitted run out faster; the Attachment object itself is kept. Both null checks let
    /// this run safely before CreateSpriteAnimation or when no fog prefab was found.
    /// </summary>
    public void HideFog()
    {
        if (Attachment != null)
        {
            ParticleSystem fogParticleSystem = Attachment.GetComponent<ParticleSystem>();
            if (fogParticleSystem != null)
            {
                fogParticleSystem.playbackSpeed = 5;
                fogParticleSystem.Stop( true );
            }
        }
        
        if (_actorShadow != null)
        {
            _actorShadow.gameObject.SetActiveRecursively(false);
        }
    }

    #region 属性

    public FogTrapProperty GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(level);
    }

    /// <summary>
    /// Upgrade values read the row for BuildingLevel + 1, the level being upgraded to.
    /// </summary>
    public override int UpgradeRequireMainLevel
    {
        get
        {
            return
                CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(BuildingLevel + 1).
                    MainBuildingLv;
        }
    }

    //建筑物的最大等级
    override public int LevelMax
    {
        // The maximum level is the row count of the table, so levels are looked up as keys 1
        // through Count.
        get { return CharacterDefineData.Instance.Manager.FogTrapPropertyData.FogTrapPropertyList.Count; }
    }

    //获得hp最大值
    protected override int GetHpMax
    {
        get
        {
            // HP and base damage use BuildingLevelNoneZero, whereas range, damage type, target
            // type and fill values below use BuildingLevel directly.
            return CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).
                Hitpoints;
        }
    }

    //升级的花费
    public override int UpgradingCostGold
    {
        get
        {
            return
                CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(BuildingLevel + 1).
                    UpgradingCostGold;
        }
    }


    /// <summary>
    /// All size and offset overrides, and the mana upgrade cost, return 0, so none of this trap's
    /// scale or position comes from a size table.
    /// </summary>
    public override float ScaleX
    {
        get { return 0; }
    }

    public override float ScaleY
    {
        get { return 0; }
    }

    public override float ShadowScaleX
    {
        get { return 0; }
    }

    public override float ShadowScaleY
    {
        get { return 0; }
    }

    public override float ShadowPosX
    {
        get { return 0; }
    }

    public override float ShadowPosY
    {
        get { return 0; }
    }

    public override float ShadowPosZ
    {
        get { return 0; }
    }

    public override float PosX
    {
        get { return 0; }
    }

    public override float PosY
    {
        get { return 0; }
    }

    public override float PosZ
    {
        get { return 0; }
    }

    public override int UpgradingCostMana
    {
        get { return 0; }
    }

    public override float DpsBase
    {
        get
        {
            return CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).
                Damage;
        }
    }

    /// <summary>
    /// Only the upper end is clamped: a level above LevelMax reads the last row, e.g. 12 with 10
    /// rows reads row 10, while 0 or less passes through unchanged.
    /// </summary>
    public override float GetDps(int level)
    {
        int getLevel = level;
        if (getLevel > LevelMax)
        {
            getLevel = LevelMax;
        }

        return CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(getLevel).Damage;
    }

    public override float RangeBase
    {
        get { return CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(BuildingLevel).Range; }
    }

    /// <summary>
    /// Unlike GetDps, level 0 is raised to 1 before the upper clamp, so 0 reads row 1 and a level
    /// above LevelMax reads the last row; negative levels are not adjusted.
    /// </summary>
    public override float GetRange(int level)
    {
        if (level == 0)
        {
            level = 1;
        }

        if (level > LevelMax)
        {
            level = LevelMax;
        }

        return CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(level).Range;
    }

    public override AutoGenerate.Type.DamageType DamageType
    {
        get { return CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(BuildingLevel).DamageType; }
    }

    /// <summary>
    /// Same clamp as GetDps: above LevelMax reads the last row, lower values go through unchanged.
    /// </summary>
    public override AutoGenerate.Type.DamageType GetDamageType(int level)
    {
        int getLevel = level;
        if (getLevel > LevelMax)
        {
            getLevel = LevelMax;
        }
        return  CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(getLevel).DamageType;
    }

    public override AutoGenerate.Type.TargetType TargetType
    {
        get
        {
            return
                CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(BuildingLevel).TargetType;
        }
    }
    #endregion
    
    

    public override int UpgradingTime
    {
        get
        {
            return CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime;
        }
        
    }
    
    /// <summary>
    /// Fill limits read the AutoFillCountMax and FillOneCost columns of the current level's row.
    /// </summary>
    public override int MaxFillCount
    {
        get { return CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(BuildingLevel).AutoFillCountMax; }
    }
    
    public override int FillPerCost
    {
        get { return CharacterDefineData.Instance.Manager.FogTrapPropertyData.GetPropertyByKeyName(BuildingLevel).FillOneCost; }
    }
}

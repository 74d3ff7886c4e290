/*
 * Defines the energy wave skill. SkillEnergyWaveInfo fills its level-based stats from the swordman
 * table. SkillEnergyWave sends a wave from the hero toward a chosen point and damages the first
 * defending building it touches. DoExec, started from the cast animation callback, sets the start
 * point, the direction and a head segment whose half-width comes from the table, and starts the
 * particle effect. Each Update moves the head forward and tests the area swept so far against
 * every defending building. On the first hit, it damages the nearest crossed building and any
 * other building overlapping a small box around the head. The skill ends once the distance
 * travelled reaches AttackDistance.
 */
using UnityEngine;
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;

class SkillEnergyWaveInfo : SkillInfo
{
    
    public SkillEnergyWaveInfo()
	{
	}
    
	public override void Fill(int heroLevel)
	{
		heroSkillType = (int)HeroSkill.EnergyWave;

		SwordmanSkillEnergyWaveProperty propertyData = CharacterDefineData.Instance.Manager.SwordmanSkillEnergyWavePropertyData.GetPropertyByKeyName(heroLevel);
		range = propertyData.AttackDistance;
		damage = propertyData.Damage;
		battleCD = propertyData.BattlefieldCoolDown;

		inputType = WantedInputType.destPoint;
		sellectionType = GetHeroSellectionType.YesAfterSkill;
	}
    

	public override int GetSkillRechargeTime(int heroLevel)
    {
        return CharacterDefineData.Instance.Manager.SwordmanSkillEnergyWavePropertyData.GetPropertyByKeyName(heroLevel).RechargeTime;
    }

    public override int GetSkillMaxvAilableCount(int heroLevel)
    {
        return CharacterDefineData.Instance.Manager.SwordmanSkillEnergyWavePropertyData.GetPropertyByKeyName(heroLevel).Number;
    }

    /// <summary>
    /// Returns the 1-based position of the first table entry with Number &gt; 0. For example,
    /// Number values 0, 0, 2 give 3. If no entry qualifies, it returns the entry count.
    /// </summary>
    public override int GetSkillUnlockLevel()
    {
        int i = 0;
        foreach (SwordmanSkillEnergyWaveProperty p in CharacterDefineData.Instance.Manager.SwordmanSkillEnergyWavePropertyData.SwordmanSkillEnergyWavePropertyList)
        {
            i++;
            if (p.Number > 0)
                break;
        }

        return i;
    }
}

/// <summary>
/// 能量波技能
/// </summary>
class SkillEnergyWave : SkillBase
{
    
    #region 战斗属性

    /// <summary>
    /// StartPos, StartPosL and StartPosR stay fixed after DoExec. Together with the moving head
    /// points they outline the area swept so far.
    /// </summary>
    private Vector3 StartPos;
	private Vector3 StartPosL;
	private Vector3 StartPosR;
    private Vector3 Direction;

    private Vector3 currentHeadPos;
    private Vector3 headLPos;
    private Vector3 headRPos;

    /// <summary>
    /// This initial value is replaced in the constructor by the level table's Width.
    /// </summary>
    readonly float HeadCheckWidthHalf = SceneMapConfig.buildCellSize * 2;

	private BuildingBase initedCrossedBuilding;

	private GameObject waveObj;
	private ParticleSystem waveParticle;

	/// <summary>
	/// Once true, hit testing stops. The wave still travels until AttackDistance ends the skill.
	/// </summary>
	bool causedDamage = false;

    readonly List<BuildingBase> buildingList = new List<BuildingBase>();

    #endregion

    /// <summary>
    /// Distance travelled since DoExec, compared with AttackDistance.
    /// </summary>
    private float currentLen;

    protected bool _bStart = false;

	private readonly Vector3 _destPos;

    public SkillEnergyWave(HeroBase source, Vector3 destPos):base(source)
    {
		_destPos = destPos;

		HeadCheckWidthHalf = CharacterDefineData.Instance.Manager.SwordmanSkillEnergyWavePropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).Width;
    }
    
    #region 属性
    
    public override HeroSkill SkillType
    {
        get
        {
            return HeroSkill.EnergyWave;
        }
    }
    
    #endregion

    /// <summary>
    /// Called from the cast animation. Execution is skipped if the hero has died by then.
    /// </summary>
    public override void DoExecCallback(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
        if (this == null)
            return;

        if (sourceHero.IsDead())
            return;
        DoExec();
    }

    public override void DoExec()
    {
        base.DoExec();

        _bStart = true;
        StartPos  = sourceHero.screenPos;
        Direction = (_destPos - StartPos).normalized;
        // Moves the start 0.1 cell forward along the direction.
        StartPos = StartPos + Direction * 0.1f * SceneMapConfig.buildCellSize;
        currentHeadPos = StartPos;
        // The side points lie at right angles to the direction in the XZ plane. For a direction of
        // (1,0,0) and a half-width of 2, headLPos is at z − 2 and headRPos at z + 2.
        headLPos = currentHeadPos + Quaternion.Euler(0,90,0) * Direction * HeadCheckWidthHalf;
        headRPos = currentHeadPos + Quaternion.Euler(0,-90,0) * Direction * HeadCheckWidthHalf;
        StartPosL = headLPos;
        StartPosR = headRPos;

		FxPair fxPair;
		FxPool.Instance.RequestAPreloadFx(FxPool.PreLoadFxName.Energywave, out fxPair);
		waveObj = fxPair.effect;
		waveParticle = fxPair.ps;

		// Raises the effect by 1 and moves it 10 units toward the camera along the camera's
		// forward axis.
		waveObj.transform.position = currentHeadPos + new Vector3(0, 1, 0) - Camera.mainCamera.transform.forward*10;
		waveParticle.Clear(true);
		waveParticle.Play(true);

        AudioManager.Instance.PlayClip("vfx_swordman_cast_energywave", AudioManager.AudioType.vfx, false, true);
    }

    public int Damage
    {
        get
        {
            return CharacterDefineData.Instance.Manager.SwordmanSkillEnergyWavePropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).Damage;
        }
    }

    public int AttackDistance
    {
        get
        {
            return CharacterDefineData.Instance.Manager.SwordmanSkillEnergyWavePropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).AttackDistance;
        }
    }

    public int WaveSpeed
    {
        get
        {
            return CharacterDefineData.Instance.Manager.SwordmanSkillEnergyWavePropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).WaveSpeed;
        }
    }

    /// <summary>
    /// A building counts as crossed if its block polygon contains StartPos or meets either side
    /// edge or the front edge of the swept area. Among standing buildings it picks the one whose
    /// Position is closest to StartPos by squared distance; -1 means none found yet.
    /// </summary>
    private BuildingBase getCrossedBuilding()
	{
        BuildingBase ret = null;
		float closestSqDis = -1;
		foreach (var building in buildingList)
        {
			if(building.GetBlockPoly().IsInPoly(StartPos) || building.GetBlockPoly().IsIntersectWithSegment(StartPosL,headLPos) || building.GetBlockPoly().IsIntersectWithSegment(StartPosR,headRPos)
				|| building.GetBlockPoly().IsIntersectWithSegment(headLPos,headRPos))
			{
				if(building.IsDestroyedOrLevel0())
					continue;

				var v = building.Position-StartPos;
				var sqDis = v.sqrMagnitude;
				if(closestSqDis < 0 || closestSqDis > sqDis)
				{
					closestSqDis = sqDis;
					ret = building;
				}
			}
        }
        return ret;
    }

    public override void Update(float dt)
    {
        base.Update(dt);
        if (!_bStart)
            return;

        // WaveSpeed is units per second, so the step is WaveSpeed * dt.
        var moveDis = WaveSpeed*dt;
		var moveDelta = moveDis * Direction;
        currentHeadPos += moveDelta;
        
        headLPos += moveDelta;
        headRPos += moveDelta;
        
		currentLen += moveDis;

        // Each equipment item whose skill-plus list names EnergyWave multiplies the damage once,
        // so items compound. For example, 100 with bonuses 0.2 and 0.1 gives 100 × 1.2 × 1.1 =
        // 132.
        float fDamage = Damage;
        // 装备提升
        foreach (EquipmentInfo singleEquip in sourceHero.EquipmentPackage.GetInfoList())
        {
			if (singleEquip.SkillPlusList == null) continue;

			foreach (EquipSkillPlus skillPlus in singleEquip.SkillPlusList) 
			{
				if (skillPlus.EquipAffectHeroSkill == HeroSkill.EnergyWave) {
					fDamage *= (1 + singleEquip.Damage);
					break;
				}
			}
        }

		if (!causedDamage) 
		{

			waveObj.transform.position = currentHeadPos + new Vector3(0, 1, 0) - Camera.mainCamera.transform.forward*10;

			// The building list is rebuilt every frame, so destroyed or newly added buildings are
			// reflected.
			buildingList.Clear();
			Level.Instance.DefendRole.GetAllBuilding(buildingList);

			var building = getCrossedBuilding();
			if (building != null)
			{
				building.TakeDamage(fDamage, sourceHero);

                AudioManager.Instance.PlayClip("sfx_swordman_skill_1_hit", AudioManager.AudioType.sfx, false, true);
				building.PlayFx(BuildingBase.BuildingFxState.Energywave_end, waveObj.transform.position);

                CameraShakeManager.Instance.playShake(CameraShakeManager.ShakeLevel.weak, 0.5f, 5);
				
				causedDamage = true;
				
				// Splash box reaching 1 unit either side of the head in x and z. The directly hit
				// building is skipped, so it is not damaged twice.
				Vector3 boxLT = currentHeadPos + new Vector3(-1, 0 ,1);
				Vector3 boxRB = currentHeadPos + new Vector3(1,0,-1);
				
				foreach(BuildingBase b in buildingList)
				{
					if(b == building)
						continue;
					
					if(b.GetBlockPoly().IsIntersectField(boxLT,boxRB))
					{
						b.TakeDamage(fDamage,sourceHero);
					}
				}

                // Only stops the particles. The skill keeps updating until the distance check
                // below.
                stop();
			}
        }

        // At full distance, it hides the range display, clears the damage-range marking on each
        // standing defending building, and ends the skill.
        if (currentLen >= AttackDistance)
        {
            stop();
            sourceHero.getRangeMagic().Hide();
			
            Level.Instance.DefendRole.GetAllBuilding(buildingList);
            foreach (BuildingBase building in buildingList)
            {
                if (building.IsDestroyedOrLevel0())
                    continue;
                building.ProcessInDamageRange(false);
            }

            DoExecuteEnd();
        }
    }

    /// <summary>
    /// Makes sure the particle system is stopped only once, even though stop can be reached both on
    /// a hit and at full distance.
    /// </summary>
    bool hasStoped = false;
    void stop()
    {
		if(hasStoped)
			return;

		hasStoped = true;

        waveParticle.Stop(true);
    }

    /// <summary>
    /// Draws the two fixed-to-head side edges and the front edge used by getCrossedBuilding.
    /// </summary>
    public override void OnGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(StartPosL, headLPos);
        Gizmos.DrawLine(StartPosR, headRPos);
		Gizmos.DrawLine(headLPos, headRPos);
    }
}

/*
 * Runs a timed armor skill on a hero. While it lasts, the hero holds a ResistFrozen buff and a
 * progress bar, and damage passed to AbsorbDamage is stored up to a level-based cap. The armor
 * ends when Update finds no rest time left or when the stored damage reaches the cap. DoExecuteEnd
 * then removes the buff and effects, queues the skill for removal from the hero's
 * SkillUpdateManager, and hits nearby target buildings with a blast that grows with what was
 * stored. Values come from the WizzardSkillIceArmor table keyed by hero level, and the first
 * equipped item tied to IceArmor adds duration and blast damage.
 */
using System.Collections.Generic;
using System.Linq;
using AutoGenerate.Data;
using UnityEngine;
using AutoGenerate.Type;

class SkillIceArmor : SkillBase
{
	public SkillIceArmor(HeroBase source)
		: base(source)
	{
        unitBuffAffectSource.buffTarget = UnitBuffAffectSource.BuffTarget.Hero;
        // The checker is added to the hero's buff manager once, at construction. DoExec and
        // DoExecuteEnd only add and remove the ResistFrozen buff itself.
        sourceHero.unitBuffManager.AddBuffChecker(new UnitBuffResistFrozenChecker(sourceHero.unitBuffManager));
	}
	public override AutoGenerate.Type.HeroSkill SkillType { get { return HeroSkill.IceArmor; } }

	/// <summary>
	/// Damage stored since the last DoExec. It is reset there, capped at AbsorbDamageMax in
	/// AbsorbDamage, and multiplied by ExplodeCoef for the end blast.
	/// </summary>
	private float _absorbDamage;
	/// <summary>
	/// Total time is the level's LastTime plus the Duration of the first equipped item tied to
	/// IceArmor; LastTime 10 and Duration 5 give 15. Matching items after the first are ignored.
	/// </summary>
	public override float GetSkillTotalTime() {
		float totalTime = 0;
		foreach (EquipmentInfo equip in sourceHero.EquipmentPackage.GetInfoList())
		{
			if (equip.EquipAffectHeroSkill == (int)AutoGenerate.Type.HeroSkill.IceArmor)
			{
				totalTime += equip.Duration;
				break;
			}
		}
		return CharacterDefineData.Instance.Manager.WizzardSkillIceArmorPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).LastTime + totalTime;
	}

    public override void DoExecCallback(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
        if (this == null)
            return;
        // The armor starts from the animation frame only if the hero is still alive when the frame
        // fires.
        if (sourceHero.IsDead())
            return;
        DoExec();   
    }


	public override void DoExec()
	{
		base.DoExec();

		// Resetting here gives each cast an empty store, which the progress bar shown below starts
		// from.
		_absorbDamage = 0;

		WizzardSkillIceArmorProperty prop = CharacterDefineData.Instance.Manager.WizzardSkillIceArmorPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel);

        sourceHero.unitBuffManager.AddBuff(unitBuffAffectSource, UnitBuff.BuffType.ResistFrozen, 0, prop.ResistFrozen, 0);
		// Any end effect left from a previous cast is cleared before the start effect plays.
		sourceHero.ClearPreLoadFx(FxPool.PreLoadFxName.Icearmor_end);
		sourceHero.PlayPreLoadFx(FxPool.PreLoadFxName.Icearmor_start, 2, sourceHero.animatedSprite.transform);
		ShowIceArmorProgress();
	}

	public override void DoExecuteEnd(bool bRemove = true)
	{
		base.DoExecuteEnd(bRemove);
		
		sourceHero.ClearPreLoadFx(FxPool.PreLoadFxName.Icearmor_start);
		sourceHero.PlayPreLoadFx(FxPool.PreLoadFxName.Icearmor_end, 2, sourceHero.animatedSprite.transform);

		// Removal is only queued; the manager drops the skill after its current Update pass.
		sourceHero.skillUpdateManager.removeInupdateManager(this);
        sourceHero.unitBuffManager.RemoveBuff(unitBuffAffectSource, UnitBuff.BuffType.ResistFrozen);
		
		AutoGenerate.Data.WizzardSkillIceArmorProperty prop = CharacterDefineData.Instance.Manager.WizzardSkillIceArmorPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel);
		
		// Example: BlastDamage 300, a store of 100 and ExplodeCoef 2 give 300 + 100 * 2 = 500 for
		// each building hit.
		float damage = BlastDamage + _absorbDamage * prop.ExplodeCoef;
		
		// Only buildings of the role that GetTargetRole returns for the hero's role are checked.
		// Destroyed ones, traps and level-0 alliance centers are skipped.
		List<BuildingBase> list = Level.Instance.GetTargetRole(sourceHero.Role).BuildingList;
		for (int i = 0; i < list.Count; i++)
		{
			BuildingBase c = list[i];
			if (c.IsDestroyed() || c is BuildingTrap || (c.BuildingLevel == 0 && c.BuildingType == (int)BuildingType.AllianceCenter))
				continue;
			
			// 外围的建筑物不会受到伤害 接近一半的时候才开始受到伤害 小与三分之一功能区的时候不会受伤害
			Vector3 len = c.Position - sourceHero.Position;
			// Rearranged, a building is hit when its center distance d is below ExplodeRange +
			// 0.17 * BlockSize. With BlockSize 3 and ExplodeRange 2, the test 1.5 - (d - 2) > 0.99
			// holds for d < 2.51.
			if (c.BlockSize * 0.5f - (len.magnitude - prop.ExplodeRange) > c.BlockSize * 0.33f)
			{
				c.TakeDamage(damage, sourceHero, false);
			}
		}

		AudioManager.Instance.PlayClip("sfx_wizzard_skill_2_end", AudioManager.AudioType.sfx, false, true);

		sourceHero.PlayPreLoadFx(FxPool.PreLoadFxName.Icearmor_end, sourceHero.Position);

		// The bar is destroyed here, so the next ShowIceArmorProgress creates a new one.
		HideIceArmorProgress();
	}

	public override void Update(float dt)
	{
		base.Update(dt);
		
		if (GetSkillRestTime() <= 0)
			DoExecuteEnd();
	}

	/// <summary>
	/// Cap on stored damage, read from the level table on each access.
	/// </summary>
	protected float AbsorbDamageMax 
	{
		get
		{
			AutoGenerate.Data.WizzardSkillIceArmorProperty prop = CharacterDefineData.Instance.Manager.WizzardSkillIceArmorPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel);
			float value = prop.AbsorbDamage;
			return value;
		}
	}

	/// <summary>
	/// Base blast from the level table, scaled by the first IceArmor item's Damage; 200 with Damage
	/// 0.5 gives 200 * 1.5 = 300.
	/// </summary>
	public float BlastDamage
	{
		get
		{
			AutoGenerate.Data.WizzardSkillIceArmorProperty prop = CharacterDefineData.Instance.Manager.WizzardSkillIceArmorPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel);
			float value = prop.BlastDamage;
			foreach (EquipmentInfo equip in sourceHero.EquipmentPackage.GetInfoList())
			{
				if (equip.EquipAffectHeroSkill == (int)AutoGenerate.Type.HeroSkill.IceArmor)
				{
					value *= (1.0f + equip.Damage);
					break;
				}
			}

			return value;
		}
	}

	/// <summary>
	/// Returns 0 when the armor isn't running. Otherwise it adds damage to the store, and once the
	/// store reaches the cap the overflow is taken off the result. Example: cap 100, stored 80,
	/// damage 30 gives a store of 110 and a result of 30 - 10 = 20; the store is set to 100 and the
	/// armor ends. Below the cap, the full damage is returned and the bar is refreshed.
	/// </summary>
	public float AbsorbDamage(float damage)
	{
		if (!IsRun())
		{
			return 0;
		}
		float leftDamage = damage;
		_absorbDamage += damage;

		float max = AbsorbDamageMax;
		if (_absorbDamage >= max)
		{
			leftDamage -= (_absorbDamage - max);
			_absorbDamage = max;

			// Ending here also sets off the blast, using the capped store.
			DoExecuteEnd();
		}
		else
		{
			if (_iceArmorProgressBar)
			{
				_iceArmorProgressBar.FillData(string.Empty, null, this.AbsorbDamageMax, this._absorbDamage, ItemProgressBar.ProgressType.HP, ItemProgressBar.TextSuffixFormat.Empty, true);
			}
		}

		return Mathf.Max(0,leftDamage);
	}

    private ItemProgressBar _iceArmorProgressBar;

    protected void ShowIceArmorProgress()
    {
        if (this.sourceHero.UnitTopHintManager == null)
        {
            return;
        }
        // The bar is taken from the object pool once and registered with the hero's top-hint
        // manager. Later calls only show and refresh it.
        if (_iceArmorProgressBar == null)
        {
            GameObject go = ObjectPoolManager.Instance.CreateObject("ui/IceArmorBar");

            go.name = "unit_iceArmorBar";
            _iceArmorProgressBar = go.GetComponent<ItemProgressBar>();
            Level.Instance.AttachGameUI(_iceArmorProgressBar.transform);
            _iceArmorProgressBar.gameObject.SetActiveRecursively(false);

            this.sourceHero.UnitTopHintManager.Add(go, TopHintType.SkillFX, 1.6f);
            this.sourceHero.UnitTopHintManager.Sort();
        }

        this.sourceHero.UnitTopHintManager.Show(TopHintType.SkillFX);
        this.sourceHero.UnitTopHintManager.RePosition();
        _iceArmorProgressBar.transform.localScale = Vector3.one;

        _iceArmorProgressBar.FillData(string.Empty, null, this.AbsorbDamageMax, this._absorbDamage, ItemProgressBar.ProgressType.HP, ItemProgressBar.TextSuffixFormat.Empty, true);
    }

    protected virtual void HideIceArmorProgress()
    {
        if (this.sourceHero.UnitTopHintManager == null)
        {
            return;
        }
        if (_iceArmorProgressBar == null)
        {
            return;
        }
        // The bar is unregistered from the top-hint manager before it goes back to the pool under
        // the same path it was created from.
        this.sourceHero.UnitTopHintManager.Remove(_iceArmorProgressBar.gameObject);

        ObjectPoolManager.Instance.RemoveObject("ui/IceArmorBar", _iceArmorProgressBar.gameObject);
        _iceArmorProgressBar = null;
    }
}

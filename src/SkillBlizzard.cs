/*
 * Casts a damaging blizzard on a point. DoExec resets the wave counter and timer and starts the
 * cast effects and sound. Each Update call from the hero's SkillUpdateManager drops any waves that
 * are due. After the last wave, DoExecuteEnd takes the skill off updates, ends the blizzard shader
 * on the buildings from the last wave's list and hides the range marker. Every value comes from
 * the blizzard table row for the hero's current level.
 */
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Data;
using AutoGenerate.Type;

/// <summary>
/// 暴风雪: waves of ice fall on the chosen point, each hurting every enemy building within the
/// attack radius of it, one wave each interval.
/// </summary>
class SkillBlizzard : SkillBase
{
    private readonly Vector3 _destPos;
    /// <summary>
    /// Filled by GetAllBuilding on every wave, and read again at the end to stop the shader effect.
    /// </summary>
    private readonly List<BuildingBase> _buildingList = new List<BuildingBase>();
    private int _waveCount;
    private float _waveTimer;

    public SkillBlizzard(HeroBase source, Vector3 destPos)
        : base(source)
    {
        _destPos = destPos;
    }

    public override HeroSkill SkillType
    {
        get { return HeroSkill.Blizzard; }
    }

    /// <summary>
    /// Looked up again on every read, so a change in hero level during a cast changes the values
    /// used.
    /// </summary>
    private MageSkillBlizzardProperty Property
    {
        get { return CharacterDefineData.Instance.Manager.MageSkillBlizzardPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel); }
    }

    public override float GetSkillTotalTime()
    {
        // For example, 5 waves at a 1.5 s interval last 7.5 s.
        return Property.WaveNumber * Property.TimeInterval;
    }

    public override void DoExec()
    {
        base.DoExec();
        _waveCount = 0;
        // Starting at 0 makes the first Update drop a wave at once.
        _waveTimer = 0f;
        sourceHero.PlayPreLoadFx(FxPool.PreLoadFxName.Blizzard_start, 2);
        sourceHero.PlayPreLoadFx(FxPool.PreLoadFxName.Blizzard_ground, _destPos);
        AudioManager.Instance.PlayClip("vfx_mage_skill_2", AudioManager.AudioType.vfx, false, true);
    }

    public override void Update(float dt)
    {
        base.Update(dt);

        // The first wave falls at once, then one each interval.
        _waveTimer -= dt;
        // This loop catches up on a long frame. With a 1 s interval and dt = 2.5, the timer goes
        // -2.5, -1.5, -0.5 and then 0.5, so three waves fall in that one frame.
        while (_waveTimer <= 0f && _waveCount < Property.WaveNumber)
        {
            Wave();
            _waveCount++;
            _waveTimer += Property.TimeInterval;
            // With a zero or negative interval the timer never rises above 0, so the loop stops
            // here; otherwise every wave would fall in a single frame.
            if (Property.TimeInterval <= 0f)
            {
                break;
            }
        }

        // The skill ends in the same frame as its last wave.
        if (_waveCount >= Property.WaveNumber)
        {
            DoExecuteEnd();
        }
    }

    /// <summary>
    /// A building is hit when the point lies within the radius of its edge.
    /// </summary>
    private void Wave()
    {
        sourceHero.PlayPreLoadFx(FxPool.PreLoadFxName.Blizzard, _destPos);
        Level.Instance.GetTargetRole(sourceHero.Role).GetAllBuilding(_buildingList);
        foreach (BuildingBase building in _buildingList)
        {
            if (building.IsDestroyedOrLevel0())
            {
                continue;
            }
            // For example, an attack radius of 3 and a block size of 2 hit any building whose
            // position is within 4 units of the point.
            if (SolroVel.LeMath.NearEnoughWith2D(_destPos, building.Position, Property.AttackRadius + building.BlockSize * 0.5f))
            {
                building.TakeDamage(Property.DamagePerWave, sourceHero, true);
            }
        }
    }

    public override void DoExecuteEnd(bool bRemove = true)
    {
        base.DoExecuteEnd(bRemove);
        // Only the buildings from the last wave are covered, and destroyed or level-0 ones are
        // skipped.
        foreach (BuildingBase building in _buildingList)
        {
            if (!building.IsDestroyedOrLevel0())
            {
                building.PlayShaderEffectEnd(BuildingBase.ShaderEffect.Blizzard);
            }
        }
        sourceHero.getRangeBlizzard().Hide();
    }
}

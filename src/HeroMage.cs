/*
 * Defines the mage hero. Its per-level stats come from HeroMagePropertyData keyed by level, and
 * its two skills are Frost, aimed at a building, and Blizzard, aimed at a point. ExecuteSkill
 * builds a new skill object on every cast. OnCheckSelSkill refuses Frost when the defending side
 * has no live defense building. While moving to use Blizzard, onMoveToUseSkill shows a range
 * indicator and highlights the buildings in reach, and the shared buildingList filled there is
 * later reused to clear those highlights.
 */
using System;
using UnityEngine;

using Data = AutoGenerate.Data;
using Type = AutoGenerate.Type;

internal class HeroMage : HeroBase
{
    /// <summary>
    /// Slot indices used by ExecuteSkill, SkillBattleCollDownTotalTime and the move-to-use hooks;
    /// SkillIndexToType maps slot 0 to Frost and any other index to Blizzard.
    /// </summary>
    private enum SillTypeList
    {
        frost = 0,
        blizzard,
    }

    public HeroMage(Role role, Vector3 pos) : base(role, pos)
    {
        DebugLog.Log("on create mage");
    }

    /// <summary>
    /// get herounit life by level
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public override int GetLife(int level)
    {
        return CharacterDefineData.Instance.Manager.HeroMagePropertyData.GetPropertyByKeyName(level).Life;
    }

    public override int GetHeroTitle(int level)
    {
        return (int)CharacterDefineData.Instance.Manager.HeroMagePropertyData.GetPropertyByKeyName(level).HeroTitle;
    }
    /// <summary>
    /// get herounit damageperattck by level
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public override float GetDamagePerAttack(int level)
    {
        return CharacterDefineData.Instance.Manager.HeroMagePropertyData.GetPropertyByKeyName(level).DamagePerAttack;
    }

    /// <summary>
    /// Get heounit attackpersecond by level
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public override float GetAttackPerSecond(int level)
    {
        return CharacterDefineData.Instance.Manager.HeroMagePropertyData.GetPropertyByKeyName(level).AttackPerSecond;
    }

    public override int GetExp(int level)
    {
        // Levels outside 1..MaxLevel give 0 without a table lookup.
        if (level <= 0 || level > MaxLevel)
            return 0;
        return CharacterDefineData.Instance.Manager.HeroMagePropertyData.GetPropertyByKeyName(level).Exp;
    }
    /// <summary>
    /// get herounit speed
    /// </summary>
    public override int Speed
    {
        get { return CharacterDefineData.Instance.Manager.HeroMagePropertyData.GetPropertyByKeyName(HeroLevel).Speed; }
    }

    /// <summary>
    /// get maxlevel of this heroUnit
    /// </summary>    
    public override int MaxLevel { get { return CharacterDefineData.Instance.Manager.HeroMagePropertyData.HeroMagePropertyList.Count; } }

    /// <summary>
    /// heroName
    /// </summary>    
    public override Type.HeroName HeroName { get { return Type.HeroName.Mage; } }

    /// <summary>
    /// skillIndex covert to skillType
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public override int SkillIndexToType(int index) { return index == 0 ? (int)Type.HeroSkill.Frost : (int)Type.HeroSkill.Blizzard; }

    /// <summary>
    /// Fixed at 2 rather than read from the settings table as the hunter does.
    /// </summary>
    public override int TotalSkillTypeCount { get { return 2; } }


    public override float CuringSpeed { get { return CharacterDefineData.Instance.Manager.HeroMagePropertyData.GetPropertyByKeyName(HeroLevel).CuringSpeed; } }

    /// <summary>
    /// skill self
    /// </summary>
    public override SkillBase ExecuteSkill(int typeIndex)
    {
        base.ExecuteSkill(typeIndex);

        switch (typeIndex)
        {
            case (int)SillTypeList.frost:
            {
                // A new SkillFrost is made on every cast with the current skillDestBuilding. Its
                // DoExecCallback is hooked to the animation event, so the effect runs when the
                // skill animation fires that event, while the start effect and the sound play at
                // once.
                SkillFrost frost = new SkillFrost(this, skillDestBuilding);
                SetFaceDir(skillDestPoint - Position);
                animatedSprite.animationEventDelegate = frost.DoExecCallback;
                _controllerHero.Command((int)ControllerHero.CommandType.PlaySkillAnim);

                PlayPreLoadFx(FxPool.PreLoadFxName.Frost_start, 2, null, -1f, -1f, false);
                AudioManager.Instance.PlayClip("vfx_mage_skill_1", AudioManager.AudioType.vfx, false, true);
                return frost;
            }

            case (int)SillTypeList.blizzard:
            {
                SetFaceDir(skillDestPoint - Position);
                // Clearing the delegate keeps any earlier callback from firing during the second
                // animation. The Blizzard skill is created at skillDestPoint and runs at once
                // through DoExec.
                animatedSprite.animationEventDelegate = null;
                controllerHero.Command((int)ControllerHero.CommandType.PlaySkillAnim2);
                AudioManager.Instance.PlayClip("vfx_mage_skill_2_cast", AudioManager.AudioType.vfx, false, true);
                SkillBlizzard bst = new SkillBlizzard(this, skillDestPoint);
                bst.DoExec();
                return bst;
            }
            default:
                break;
        }
        return null;
    }

    protected override long SkillBattleCollDownTotalTime(int index)
    {
        // Returns the BattlefieldCoolDown from the skill's row for the current HeroLevel; any
        // other index gives 0.
        switch (index)
        {
            case (int)SillTypeList.frost:
                return CharacterDefineData.Instance.Manager.MageSkillFrostPropertyData.GetPropertyByKeyName(HeroLevel).BattlefieldCoolDown;
            case (int)SillTypeList.blizzard:
                return CharacterDefineData.Instance.Manager.MageSkillBlizzardPropertyData.GetPropertyByKeyName(HeroLevel).BattlefieldCoolDown;
        }
        return 0;
    }

    protected override void onMoveToUseSkill(Vector3 pos, int typeIndex)
    {
        if (typeIndex == (int)SillTypeList.blizzard)
        {
            // The indicator is sized from the level's AttackRadius scaled by 10 and placed at the
            // candidate point.
            getRangeBlizzard().Show();
            getRangeBlizzard().SetXZRange(CharacterDefineData.Instance.Manager.MageSkillBlizzardPropertyData.GetPropertyByKeyName(HeroLevel).AttackRadius * 10);
            getRangeBlizzard().gameObject.transform.position = pos;

            // buildingList is refilled with all defending buildings. Each live one first loses the
            // blizzard shader and regains it only if in reach, so highlights follow the point as
            // it moves.
            Level.Instance.DefendRole.GetAllBuilding(buildingList);
            foreach (BuildingBase b in buildingList)
            {
                if (b.IsDestroyedOrLevel0())
                {
                    continue;
                }
                b.PlayShaderEffectEnd(BuildingBase.ShaderEffect.Blizzard);
                // Reach is the radius plus half the footprint width. With BottomLeft.x 2,
                // BottomRight.x 6 and AttackRadius 3, a building whose Position lies within 5 of
                // the point in 2D is highlighted.
                float selRadius = Mathf.Abs(b.GetBuildPoly().BottomLeft.x - b.GetBuildPoly().BottomRight.x) / 2;
                if (SolroVel.LeMath.NearEnoughWith2D(pos, b.Position, selRadius + CharacterDefineData.Instance.Manager.MageSkillBlizzardPropertyData.GetPropertyByKeyName(HeroLevel).AttackRadius))
                {
                    b.PlayShaderEffect(BuildingBase.ShaderEffect.Blizzard);
                }
            }
        }
        else
        {
            // For any other skill, the list from the last fill is reused without a refresh to end
            // the blizzard shader on the buildings it holds.
            getRangeBlizzard().Hide();

            foreach (BuildingBase b in buildingList)
            {
                if (b.IsDestroyedOrLevel0())
                {
                    continue;
                }
                b.PlayShaderEffectEnd(BuildingBase.ShaderEffect.Blizzard);
            }
        }
    }

    protected override void onCancelMoveToUseSkill(int typeIndex = -1)
    {
        // The default of -1 hides the indicator just as Blizzard does. Building highlights are not
        // touched here.
        if (typeIndex == (int)SillTypeList.blizzard || typeIndex == -1)
        {
            getRangeBlizzard().Hide();
        }
    }

    /// <summary>
    /// check if meet the condition that hanlde the select skill effective
    /// </summary>
    /// <returns></returns>
    public override bool OnCheckSelSkill(int skillName, out string errorText)
    {
        errorText = null;
        // Frost needs at least one live defending building whose BuildingDefines Target is
        // Defense. With none, the method returns false with the localized no-target hint. Blizzard
        // and every other skill pass.
        if (skillName == (int)Type.HeroSkill.Frost)
        {
            Level.Instance.DefendRole.GetAllBuilding(buildingList);
            int firingBuilding = 0;
            foreach (BuildingBase b in buildingList)
            {
                if (b.IsDestroyedOrLevel0())
                {
                    continue;
                }
                AutoGenerate.Data.BuildingDefines define = CharacterDefineData.Instance.Manager.BuildingDefinesData.GetPropertyByKeyName((AutoGenerate.Type.BuildingType)b.BuildingType);
                if (define.Target == Type.Favorite.Defense)
                {
                    firingBuilding++;
                }
            }
            if (firingBuilding == 0)
            {
                errorText = Localization.instance.Get("HINT_CLIENT_NO_TARGET_FOR_FROST");
                return false;
            }
            return true;
        }
        else if (skillName == (int)Type.HeroSkill.Blizzard)
        {
            return true;
        }
        return true;
    }

    /// <summary>
    /// select skill
    /// </summary>
    public override bool OnSelectSkill(SkillInfo info, out string hintText)
    {
        // The base call fills hintText first. Frost and Blizzard then replace it with their own
        // localized tip, and the method returns true in every case.
        base.OnSelectSkill(info, out hintText);
        if (info.heroSkillType == (int)Type.HeroSkill.Frost)
        {
            hintText = Localization.instance.Get("BATTLE_TIPS_6");
            return true;
        }
        else if (info.heroSkillType == (int)Type.HeroSkill.Blizzard)
        {
            hintText = Localization.instance.Get("BATTLE_TIPS_7");
            return true;
        }
        return true;
    }
}

/*
 * ItemUseItemSkill fills the recharge bar as 1 minus rechargeTime over rechargeTotalTime, and as
 * zero when all uses are left.
 */
using UnityEngine;

public class ItemUseItemSkillData : ItemDataBase
{
    public int skillType;
    public string icon;
    public string skillName;
    public int skillAvalibleCount;
    public int skillTotalCount;
    public int rechargeTime;
    public int rechargeTotalTime;
}

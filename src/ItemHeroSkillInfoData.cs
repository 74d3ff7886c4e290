/*
 * Row data for a hero skill's details: its slot index, SkillInfo, description and requirement.
 */
using UnityEngine;

public class ItemHeroSkillInfoData : ItemDataBase
{
    public int skillIdx;
    public SkillInfo skillInfo;
    public string description;
    public string requireInfo;
}

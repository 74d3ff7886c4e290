/*
 * Keeps a hero's skill list and ticks every running skill on each Update. Adds and removals are
 * queued and applied only after the tick loop, so a skill can add or remove itself from inside its
 * own Update without changing the list being walked. registInupdateManager flushes at once through
 * Update(0) when no tick is in progress. removeInupdateManager always waits for the next Update.
 */
using System.Collections.Generic;

using AutoGenerate.Type;

public class SkillUpdateManager
{
    private readonly List<SkillBase> newInsertList = new List<SkillBase>();
    private readonly List<SkillBase> newRemoveList = new List<SkillBase>();
    private readonly List<SkillBase> skillList = new List<SkillBase>();
    private bool isUpdating;

    public SkillUpdateManager()
    {
    }

    public List<SkillBase> SkillList
    {
        get { return skillList; }
    }

    /// <summary>
    /// Returns the first skill of that type in list order, or null.
    /// </summary>
    public SkillBase GetSkill(HeroSkill skillType)
    {
        foreach (SkillBase skill in this.skillList)
        {
            if (skill.SkillType == skillType)
            {
                return skill;
            }
        }

        return null;
    }

    /// <summary>
    /// Running skills are ended with bRemove false, then the list is emptied. Queued inserts and
    /// removals stay and are applied at the next Update.
    /// </summary>
    public void DoExecuteEndAllSkill()
    {
        for (int i = 0; i < this.skillList.Count; ++i)
        {
            if (this.skillList[i].IsRun())
            {
                this.skillList[i].DoExecuteEnd(false);
            }
        }

        this.skillList.Clear();
    }

    public void Update(float td)
    {
        this.isUpdating = true;
        for (int i = 0; i < skillList.Count; ++i)
        {
            SkillBase skill = this.skillList[i];
            if (skill.IsRun())
            {
                skill.Update(td);
            }
        }
        this.isUpdating = false;

        // Removals are applied before inserts, so a skill queued for both in one pass ends up in
        // the list.
        if (newRemoveList.Count > 0)
        {
            for (int i = 0; i < newRemoveList.Count; ++i)
            {
                SkillBase skill = this.newRemoveList[i];

                this.skillList.Remove(skill);
            }
            newRemoveList.Clear();
        }
        if (newInsertList.Count > 0)
        {
            for (int i = 0; i < newInsertList.Count; ++i)
            {
                SkillBase skill = this.newInsertList[i];
                if (skillList.Contains(skill))
                    continue;

                // Each insert goes to the front and duplicates are skipped; queuing A then B on
                // the list [C] gives [B, A, C].
                this.skillList.Insert(0, skill);
            }
            newInsertList.Clear();
        }
    }

    public void OnDrawGizmos()
    {
        foreach (SkillBase skill in this.skillList)
        {
            skill.OnGizmos();
        }
    }

    public void registInupdateManager(SkillBase skill)
    {
        this.newInsertList.Add(skill);
        // Outside an Update, an Update(0) commits the insert at once. It also ticks running skills
        // with zero time and flushes any pending removals. During an Update the insert is applied
        // after the loop.
        if (!this.isUpdating)
        {
            this.Update(0);
        }
    }

    public void removeInupdateManager(SkillBase skill)
    {
        // A repeated removal request for the same skill is ignored.
        if (this.newRemoveList.Contains(skill))
        {
            return;
        }

        this.newRemoveList.Add(skill);
    }

    /// <summary>
    /// Forwards to the level's unit manager.
    /// </summary>
    public bool IsSelectOn(UnitManager.SelType sel, int sub)
    {
        return Level.Instance.unitManager.IsSelectOn(sel, sub);
    }

    public int GetSelectSubType()
    {
        return Level.Instance.unitManager.GetSelectSubType();
    }
}

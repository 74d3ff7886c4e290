/*
 * Builds one quest row per achievement define by matching it with the player's achievement record
 * in the local map data, and wires the claim button on rows that can be claimed. Claiming marks
 * the record, pays the define's two rewards through the player's resource manager, tells the
 * server and the GUI hub, and rebuilds the rows so the button disappears. Rows are filled by
 * position, so the data list order must match the grid's item buttons.
 */
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using Record;
using UnityEngine;

/// <summary>
/// The achievements, each as a quest-like row: its name, how far the player got, and a claim
/// button once it is unlocked and not yet claimed.
/// </summary>
[AddComponentMenu("UI/Panels/PanelAchievementList")]
class PanelAchievementList : PanelGrid
{
    public void RefreshItemsByData()
    {
        LocalDataMap map = (LocalDataMap)RMS.Instance.GetRecord(RecordDataType.MapLocalData);
        List<ItemDataBase> datas = new List<ItemDataBase>();
        foreach (AchievementDefine define in CharacterDefineData.Instance.Manager.AchievementDefineData.AchievementDefineList)
        {
            // Records are matched by Id against the define's numeric id; a define with no record
            // yet shows zero progress and gets no claim button.
            RecordAchievement record = map.achievementList.dataList.Find(item => item.Id == (int)define.Id);
            ItemQuestItemData data = new ItemQuestItemData();
            data.QuestId = (long)define.Id;
            data.Title = Localization.instance.Get("ACHIEVEMENT_" + define.Id);
            data.TotalStep = define.CompareValue;
            // Progress is capped at the target: an unlocked achievement shows full, otherwise the
            // record's count clamped to CompareValue, e.g. CompleteNum 12 with CompareValue 10
            // shows 10 of 10.
            data.FinishedStep = record == null ? 0 : (record.Unlocked == 1 ? define.CompareValue : Mathf.Min(record.CompleteNum, define.CompareValue));
            // Only unlocked, unclaimed rows get the claim callback and label; the others are left
            // without one.
            if (record != null && record.Unlocked == 1 && record.Claimed == 0)
            {
                data.BtnClamClickCallback = OnClaimClicked;
                data.BtnClamText = Localization.instance.Get("QUEST_CLAM");
            }
            datas.Add(data);
        }
        RefreshItemsByData(datas, true);
    }

    /// <summary>
    /// The record is marked claimed, the define's rewards are paid and the claim is sent to the
    /// server (152, change type 2).
    /// </summary>
    private void OnClaimClicked(long id)
    {
        LocalDataMap map = (LocalDataMap)RMS.Instance.GetRecord(RecordDataType.MapLocalData);
        RecordAchievement record = map.achievementList.dataList.Find(item => item.Id == id);
        // Rejects a repeated click or a stale row; without it the rewards would be paid again.
        if (record == null || record.Unlocked != 1 || record.Claimed != 0)
        {
            return;
        }
        // Marked claimed before paying, so a second click stops at the check above.
        record.Claimed = 1;
        AchievementDefine define = CharacterDefineData.Instance.Manager.AchievementDefineData.AchievementDefineList.Find(item => (long)item.Id == id);
        GiveReward(define.RewardType1, define.RewardNum1);
        GiveReward(define.RewardType2, define.RewardNum2);
        NetMessageCenter.Instance.SendMessageImmediately(new Message.CgAchievementChange(MapDataCollection.PlayerId, (int)id, 2));
        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onClaimAchievement));
        // Rebuilding the rows takes the claim button off this row.
        RefreshItemsByData();
    }

    /// <summary>
    /// A reward type other than the four handled here pays nothing, as the switch has no default.
    /// </summary>
    private static void GiveReward(RewardType type, int number)
    {
        ResourceManager resource = Level.Instance.PlayerRole.ResourceManager;
        switch (type)
        {
            case RewardType.Gold:
                resource.AddGold(number);
                break;
            case RewardType.Mana:
                resource.AddMana(number);
                break;
            case RewardType.Soul:
                resource.AddSoul(number);
                break;
            case RewardType.Crystal:
                resource.AddCrystal(number);
                break;
        }
    }

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            // Data and rows are paired by index; a row that is not a quest item is skipped and
            // keeps what it showed.
            ItemQuestItem item = _buttons[i] as ItemQuestItem;
            if (item == null)
            {
                continue;
            }
            item.FillData(data[i] as ItemQuestItemData);
        }
    }
}

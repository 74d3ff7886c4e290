/*
 * Fills one arena defence row from its data and keeps that data for the click handlers. The replay
 * button and the row click read the stored log, so FillData must run before any click.
 * AddWidgetCollider gives the row the collider it needs to receive OnClick.
 */
using UnityEngine;

/// <summary>
/// One arena defence log: the challenger, when, the result and the fame it moved, with a replay
/// button. A click on the row offers a visit to the challenger.
/// </summary>
[AddComponentMenu("UI/Items/ItemMsgChallengeLogInfo")]
class ItemMsgChallengeLogInfo : ItemBase
{
    public UILabel attackerName;
    public UILabel attackerLevel;
    public UILabel attackTime;
    public UILabel result;
    public UILabel fame;
    public ItemButton btnReplay;

    private ItemMsgChallengeLogInfoData _data;

    public void FillData(ItemMsgChallengeLogInfoData data)
    {
        _data = data;
        ChallengeReportLog log = data.log;
        attackerName.text = TitleManager.FillPlayerNameWithTitle(log.attackerName, log.attackerTitle, TitleManager.FillStyle.TwoLineWithBrackets);
        attackerLevel.text = log.attackerLevel.ToString();
        // The millisecond difference from now is divided by 1000, so 90000 ms reads as 90 seconds
        // passed.
        attackTime.text = TimerManager.GetTimePassedDesc((TimerManager.GetMillisecondFromNow() - log.attackTime) / 1000);
        result.text = Localization.instance.Get(log.report.bVictory ? "DEFENSE_FAILED" : "DEFENSE_SUCCESS");
        // An attacker win shows the fame this village lost, and a defence win shows the fame it
        // gained.
        fame.text = (log.report.bVictory ? log.report.Fame_def_lost : log.report.Fame_def_win).ToString();

        NGUITools.SetActive(btnReplay.gameObject, log.bHasReplay);
        // The button gets battleId as its index, but OnReplay reads the id from the stored data.
        btnReplay.SetBtnCallback(log.battleId, OnReplay);
        NGUITools.AddWidgetCollider(gameObject);
    }

    private void OnReplay(int idx)
    {
        BattleLogManager.Instance.SendGetChallengeReplay(_data.log.battleId);
    }

    void OnClick()
    {
        UIClanMsg.SendUIClanMsg(MsgUIClanDefine.PopupVisit, new UIClanMsg.PopupVisitData() { PlayerId = _data.log.attackerUid, PositionY = transform.position.y });
    }

    /// <summary>
    /// Hides the visit popup that OnClick opened.
    /// </summary>
    void UnSelect()
    {
        UIClanMsg.SendUIClanMsg(MsgUIClanDefine.HideVisit);
    }
}

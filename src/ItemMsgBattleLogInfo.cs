using UnityEngine;

/// <summary>
/// One defence log: who attacked, when, whether the village held, what was lost, with replay
/// and revenge buttons. A click on the row offers a visit to the attacker.
/// </summary>
[AddComponentMenu("UI/Items/ItemMsgBattleLogInfo")]
class ItemMsgBattleLogInfo : ItemBase
{
    public UILabel attackerName;
    public UILabel attackerLevel;
    public UILabel attackTime;
    public UILabel result;
    public UILabel gold;
    public UILabel energy;
    public ItemButton btnReplay;
    public ItemButton btnRevenge;

    private ItemMsgBattleLogInfoData _data;

    public void FillData(ItemMsgBattleLogInfoData data)
    {
        _data = data;
        BattleReportLog log = data.log;
        attackerName.text = TitleManager.FillPlayerNameWithTitle(log.attackerName, log.attackerTitle, TitleManager.FillStyle.TwoLineWithBrackets);
        attackerLevel.text = log.attackerLevel.ToString();
        attackTime.text = TimerManager.GetTimePassedDesc((TimerManager.GetMillisecondFromNow() - log.attackTime) / 1000);
        // The log is the attacker's battle, so his victory is the defeat of this village.
        result.text = Localization.instance.Get(log.report.bVictory ? "DEFENSE_FAILED" : "DEFENSE_SUCCESS");
        gold.text = log.report.gold.ToString();
        energy.text = log.report.energy.ToString();

        NGUITools.SetActive(btnReplay.gameObject, log.bHasReplay);
        btnReplay.SetBtnCallback(log.battleId, OnReplay);
        NGUITools.SetActive(btnRevenge.gameObject, log.bCanRevenge);
        btnRevenge.SetBtnCallback(log.battleId, OnRevenge);
        NGUITools.AddWidgetCollider(gameObject);
    }

    private void OnReplay(int idx)
    {
        BattleLogManager.Instance.SendGetBattleReplay(_data.log.battleId);
    }

    private void OnRevenge(int idx)
    {
        BattleLogManager.Instance.RequestAttackPlayer(_data.log.attackerUid, _data.log.battleId);
    }

    void OnClick()
    {
        UIClanMsg.SendUIClanMsg(MsgUIClanDefine.PopupVisit, new UIClanMsg.PopupVisitData() { PlayerId = _data.log.attackerUid, PositionY = transform.position.y });
    }

    void UnSelect()
    {
        UIClanMsg.SendUIClanMsg(MsgUIClanDefine.HideVisit);
    }
}

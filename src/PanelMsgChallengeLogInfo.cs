/*
 * Lists challenge log entries newest first and shows a floating "eye" button for visiting another
 * player. While enabled, the panel listens for clan UI messages: a visit popup message places the
 * button at the reported height and records the player, and a hide message removes it after a
 * short delay. Pressing the button asks the battle log manager for that player's details.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("UI/Panels/PanelMsgChallengeLogInfo")]
class PanelMsgChallengeLogInfo : PanelGrid
{
    public ItemButton ButtonEye;

    /// <summary>
    /// Set by a hide message and cleared by a popup message, so a popup arriving during the delay
    /// keeps the button shown.
    /// </summary>
    private bool _needHide;

    private long _visitPlayerId = 0;

    private void OnEnable()
    {
        // Hidden on both enable and disable, so the button does not carry over between openings.
        ButtonEye.gameObject.SetActive(false);

        MsgCenter.GUICenter.AddListener(OnMsg, MsgInternalDefine.UIClan);
    }

    private void OnDisable()
    {
        ButtonEye.gameObject.SetActive(false);

        MsgCenter.GUICenter.RemoveListener(OnMsg, MsgInternalDefine.UIClan);
    }

    private void OnMsg(MsgBase msg)
    {
        // Unity's destroyed-object check, guarding against messages that arrive after destruction.
        if (this == null) return;

        var uiClanMsg = msg as UIClanMsg;
        if (uiClanMsg != null)
        {
            switch (uiClanMsg.msgType)
            {
                case MsgUIClanDefine.PopupVisit:
                    if (uiClanMsg.msgBody is UIClanMsg.PopupVisitData)
                    {
                        var data = (UIClanMsg.PopupVisitData)uiClanMsg.msgBody;
                        // Entries belonging to the local player get no visit button.
                        if (data.PlayerId == MapDataCollection.PlayerId)
                            return;

                        ButtonEye.gameObject.SetActive(true);
                        _visitPlayerId = data.PlayerId;
                        var pos = ButtonEye.transform.position;
                        pos.y = data.PositionY;
                        ButtonEye.transform.position = pos;
                        _needHide = false;
                    }
                    break;
                case MsgUIClanDefine.HideVisit:
                    _needHide = true;
                    // For example, a hide followed by a popup 0.1 seconds later leaves _needHide
                    // false, so the coroutine leaves the button on.
                    StartCoroutine(DelayCloseToolbar());
                    break;
            }
        }
    }

    private IEnumerator DelayCloseToolbar()
    {
        yield return new WaitForSeconds(0.2f);
        if (_needHide)
            ButtonEye.gameObject.SetActive(false);
    }

    /// <summary>
    /// idx is ignored; the request uses the player remembered from the last popup.
    /// </summary>
    private void OnVisit(int idx)
    {
        BattleLogManager.Instance.RequestGetPlayerDetails(_visitPlayerId);
    }


    public void RefreshItemsByData(List<ChallengeReportLog> logs)
    {
        ButtonEye.SetBtnCallback(0,OnVisit);
        // Viewing the list resets the unseen challenge-log count.
        if (ViewEnemyRaid.newChallengeLog > 0)
            ViewEnemyRaid.newChallengeLog = 0;

        List<ItemDataBase> datas = new List<ItemDataBase>();
        // Reverse order puts the most recent log first: [A, B, C] gives rows [C, B, A].
        for (int i = logs.Count - 1; i >= 0; i--)
        {
            var item = new ItemMsgChallengeLogInfoData();
            item.log = logs[i];
            item.parentGrid = this;
            datas.Add(item);
        }

        RefreshItemsByData(datas, false);
    }

    public override void DeActive()
    {
        base.DeActive();
    }

    /// <summary>
    /// Pairs each row with the button at the same index, skipping buttons that are not
    /// challenge-log items.
    /// </summary>
    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            var item = _buttons[i] as ItemMsgChallengeLogInfo;
            if (item == null)
                continue;
            item.FillData(data[i] as ItemMsgChallengeLogInfoData);
        }
    }
}

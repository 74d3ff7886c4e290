/*
 * Lists battle log entries newest first and shows a floating "eye" button for visiting another
 * player. While the panel is enabled it listens for clan UI messages: a visit popup message moves
 * the button to the reported height and remembers the player, and a hide message closes it after a
 * short delay. Pressing the button asks the battle log manager for that player's details.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("UI/Panels/PanelMsgBattleLogInfo")]
class PanelMsgBattleLogInfo : PanelGrid
{
    public ItemButton ButtonEye;

    /// <summary>
    /// Cleared by a later popup message, which cancels a pending delayed hide.
    /// </summary>
    private bool _needHide;

    private long _visitPlayerId = 0;

    private void OnEnable()
    {
        // The eye button starts hidden each time the panel is enabled or disabled, so it never
        // survives a reopen.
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
        // Unity's overloaded null check; it is true once the component has been destroyed but the
        // listener still fires.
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
                        // No visit button is offered for the local player's own entries.
                        if (data.PlayerId == MapDataCollection.PlayerId)
                            return;

                        ButtonEye.gameObject.SetActive(true);
                        _visitPlayerId = data.PlayerId;
                        var pos = ButtonEye.transform.position;
                        // Only the vertical position follows the message, so the button lines up
                        // with the row that raised it.
                        pos.y = data.PositionY;
                        ButtonEye.transform.position = pos;
                        _needHide = false;
                    }
                    break;
                case MsgUIClanDefine.HideVisit:
                    _needHide = true;
                    // The hide is deferred so that a popup arriving within 0.2 seconds, for
                    // example when moving to the next row, keeps the button visible.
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
    /// idx is ignored; the target is whichever player the last popup message set.
    /// </summary>
    private void OnVisit(int idx)
    {
        BattleLogManager.Instance.RequestGetPlayerDetails(_visitPlayerId);
    }


    public void RefreshItemsByData(List<BattleReportLog> logs)
    {
        // The eye button's callback is registered on each refresh.
        ButtonEye.SetBtnCallback(0,OnVisit);
        // Opening the list clears the new-log counter.
        if (BattleLogManager.Instance.newLootBattleLogNum > 0)
            BattleLogManager.Instance.newLootBattleLogNum = 0;

        List<ItemDataBase> datas = new List<ItemDataBase>();
        // Walks the logs backwards, so [A, B, C] becomes rows [C, B, A] with the latest log on
        // top.
        for (int i = logs.Count-1; i >=0;i--)
        {
            var item = new ItemMsgBattleLogInfoData();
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
    /// Pairs the i-th log row with the i-th button, skipping buttons that are not log items.
    /// </summary>
    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            var item = _buttons[i] as ItemMsgBattleLogInfo;
            if (item == null)
                continue;
            item.FillData(data[i] as ItemMsgBattleLogInfoData);
        }
    }
}

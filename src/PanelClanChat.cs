/*
 * Lists the clan chat lines from the mail box's clan event box and, while enabled, listens on the
 * GUI hub for clan messages that show or hide a floating visit button. A popup message moves the
 * button to the clicked line's height and remembers the sender; a hide message hides it only if no
 * new popup arrives within 0.2 seconds, so moving from one line to another does not make it
 * flicker. The button asks for the remembered player's details.
 */
using System.Collections;
using System.Collections.Generic;
using Message;
using UnityEngine;

/// <summary>
/// The clan chat from the clan mail box. A click on a line offers a visit to its sender.
/// </summary>
[AddComponentMenu("UI/Panels/PanelClanChat")]
class PanelClanChat : PanelBase
{
    public ItemTable TableMessage;
    public GameObject chatPrefab;
    public ItemButton ButtonEye;

    private long _visitPlayerId;
    private bool _needHide;

    protected override void Init()
    {
        base.Init();
        // The table creates its rows through this factory, which clones the chat prefab whatever
        // type is asked for.
        TableMessage.InstantiateDelegeta = NewChatItem;
        ButtonEye.SetBtnCallback(0, OnVisit);
    }

    private TableItemBase NewChatItem(int type)
    {
        GameObject go = Instantiate(chatPrefab) as GameObject;
        return go.GetComponent<ItemClanChat>();
    }

    public void RefreshItems()
    {
        List<ItemClanChatInfoData> chats = new List<ItemClanChatInfoData>();
        foreach (ClanMessageChatMacro msg in MailBoxManager.Instance.ClanEventBox.ChatList)
        {
            chats.Add(new ItemClanChatInfoData(msg));
        }
        TableMessage.RefreshItemByObjectsList(chats);
    }

    private void OnEnable()
    {
        // The button starts hidden on each show and hide of the panel, so it never appears for a
        // line from an earlier opening.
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
        // Unity's overloaded equality makes this true for a destroyed panel whose listener is
        // still registered.
        if (this == null) return;

        var uiClanMsg = msg as UIClanMsg;
        if (uiClanMsg == null)
        {
            return;
        }
        switch (uiClanMsg.msgType)
        {
            case MsgUIClanDefine.PopupVisit:
                if (uiClanMsg.msgBody is UIClanMsg.PopupVisitData)
                {
                    var data = (UIClanMsg.PopupVisitData)uiClanMsg.msgBody;
                    // 自己的消息不能访问
                    if (data.PlayerId == MapDataCollection.PlayerId)
                        return;
                    ButtonEye.gameObject.SetActive(true);
                    _visitPlayerId = data.PlayerId;
                    var pos = ButtonEye.transform.position;
                    pos.y = data.PositionY;
                    ButtonEye.transform.position = pos;
                    // Cancels a pending hide started by an earlier HideVisit.
                    _needHide = false;
                }
                break;
            case MsgUIClanDefine.HideVisit:
                _needHide = true;
                StartCoroutine(DelayCloseToolbar());
                break;
        }
    }

    private IEnumerator DelayCloseToolbar()
    {
        yield return new WaitForSeconds(0.2f);
        if (_needHide)
            ButtonEye.gameObject.SetActive(false);
    }

    private void OnVisit(int idx)
    {
        BattleLogManager.Instance.RequestGetPlayerDetails(_visitPlayerId);
    }
}

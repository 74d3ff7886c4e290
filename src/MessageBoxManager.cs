/*
 * Creates message boxes and dialog views from prefabs on first request, then reuses them. Most
 * Open methods show their box at once and record it as the running box. OpenMessageBoxOkCancel and
 * OpenMessageBoxServerNotice instead enqueue a request, and Update dequeues the next request only
 * when the running box is missing or inactive. ShowNextSystemNoticeIfExist lets consecutive server
 * notices reuse the open box by swapping its text. The box list, the request queue and the running
 * box all live on one lazily created shared instance.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

internal class MessageBoxManager
{
    /// <summary>
    /// Each value selects a prefab in CreateMessageBox. OkCancleCantClose shares the OkCancel
    /// prefab and differs only in ExcNextEvent making the box non-closable. The explicit numbers
    /// pin each value, so reordering entries does not renumber them.
    /// </summary>
    public enum MessageBoxType
    {
        OkCancel = 0,
        Cost = 1,
        EnterShop = 2,
        HeroLevelUp = 3,
        InventoryInfo = 4,
        FirstEnterGame = 5,
        FirstNickName = 6,
        ChangeName = 7,
        Login = 8,
        FirstCreateID = 9,
        CreateID = 10,
        SwitchAccountWarning = 11,
        SwitchAccountCountDown = 12,
        CostOkCancel = 13,
        HeroRecharge = 14,
        HeroLevelUpNew = 15,
        OkCancleCantClose = 16,

        ServerNotice = 17,
        OkCancelPrice = 18,
        ServerMaintainNotice = 19,
        SellBagItem = 20,

        BagEntrance = 21,
        AddChallengeCount = 22,
        BagNewEntrance = 23,
        MultiItemUse = 24,
    }

    /// <summary>
    /// A queued display request. For the OkCancel variants, datas holds the title, message, ok
    /// label and cancel label at indexes 0 to 3. For ServerNotice it holds only the notice text at
    /// index 0. del and delParam are passed through to the box's Open.
    /// </summary>
    private class MsgBoxEventData
    {
        public MessageBoxType boxType;
        public string[] datas;
        public ItemButton.OnButtonIdxPressedDelegate del;
        public int delParam;
        public MessageBoxCost.OnRefreshMsgContentDelegate refreshDel;
    }

    /// <summary>
    /// Declared volatile so that the unlocked first check in Instance never reads a stale or partly
    /// published reference.
    /// </summary>
    private static volatile MessageBoxManager _instance;
    private static readonly object Lock = new object();

    /// <summary>
    /// GetMessageBox adds a box here only after finding none with the requested BoxType, so later
    /// lookups reuse the first created instance.
    /// </summary>
    private readonly List<MessageBoxBase> _messageBoxList = new List<MessageBoxBase>();
    /// <summary>
    /// Pending OkCancel, OkCancleCantClose and ServerNotice requests. Update shows them one at a
    /// time, in the order they were added.
    /// </summary>
    private readonly Queue<MsgBoxEventData> _eventQueue = new Queue<MsgBoxEventData>();
    /// <summary>
    /// The box Update watches; queued requests wait while it is active. The immediate Open methods
    /// overwrite it, so only the most recently opened box holds the queue back.
    /// </summary>
    private MessageBoxBase _curRunMsgBox;

    private MessageBoxManager()
    {
    }

    /// <summary>
    /// The outer null check skips the lock once the instance exists. The inner check stops two
    /// threads that both passed the outer check from each creating an instance.
    /// </summary>
    public static MessageBoxManager Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (Lock)
                {
                    if (_instance == null)
                    {
                        _instance = new MessageBoxManager();
                    }
                }
            }
            return _instance;
        }
    }

	/// <summary>
	/// Destroys each box's GameObject and empties both the box list and the request queue, so the
	/// next GetMessageBox instantiates fresh boxes. Entries already destroyed by Unity compare
	/// equal to null and are skipped.
	/// </summary>
	public void Reset(){	
		foreach (MessageBoxBase b in _messageBoxList) {
			if (b!=null)
				GameObject.Destroy(b.gameObject);
		} 
		_messageBoxList.Clear ();

		ClearEvent ();
	}

    /// <summary>
    /// Loads the prefab for type from Resources, instantiates it under the UI camera at unit scale,
    /// and takes its depth from the box's own ZPos. Returns null when the prefab is not found. A
    /// type with no case here throws ArgumentOutOfRangeException, so a new enum value needs its own
    /// prefab case.
    /// </summary>
    private MessageBoxBase CreateMessageBox(MessageBoxType type)
    {
        GameObject go;
        switch (type)
        {
            case MessageBoxType.OkCancleCantClose:
            case MessageBoxType.OkCancel:
                go = Resources.Load("ui/MessageBox/MessageBoxOkCancel") as GameObject;
                break;

            case MessageBoxType.Cost:
                go = Resources.Load("ui/MessageBox/MessageBoxCost") as GameObject;
                break;

            case MessageBoxType.EnterShop:
                go = Resources.Load("ui/MessageBox/MessageBoxEnterShop") as GameObject;
                break;

            case MessageBoxType.HeroLevelUp:
                go = Resources.Load("ui/MessageBox/MessageBoxHeroLevelUp") as GameObject;
                break;

            case MessageBoxType.InventoryInfo:
                go = Resources.Load("ui/MessageBox/MessageBoxInventoryInfo") as GameObject;
                break;

            case MessageBoxType.FirstEnterGame:
                go = Resources.Load("ui/Login/ViewFirstEnterGame") as GameObject;
                break;

            case MessageBoxType.FirstNickName:
                go = Resources.Load("ui/Login/ViewFirstNickName") as GameObject;
                break;

            case MessageBoxType.ChangeName:
                go = Resources.Load("ui/Login/ViewChangeName") as GameObject;
                break;
            case MessageBoxType.Login:
                go = Resources.Load("ui/Login/ViewLogin") as GameObject;
                break;
            case MessageBoxType.FirstCreateID:
                go = Resources.Load("ui/Login/ViewFirstCreateID") as GameObject;
                break;
            case MessageBoxType.CreateID:
                go = Resources.Load("ui/Login/DebugLoginView") as GameObject;
                break;

            case MessageBoxType.SwitchAccountWarning:
                go = Resources.Load("ui/Login/MessageBoxChangeAccountConfirm") as GameObject;
                break;
            case MessageBoxType.SwitchAccountCountDown:
                go = Resources.Load("ui/Login/MessageBoxChangeAccountDelay") as GameObject;
                break;

            case MessageBoxType.CostOkCancel:
                go = Resources.Load("ui/MessageBox/MessageBoxCostOkCancel") as GameObject;
                break;
            case MessageBoxType.OkCancelPrice:
                go = Resources.Load("ui/MessageBox/MessageBoxOkCancelPrice") as GameObject;
                break;

            case MessageBoxType.HeroRecharge:
                go = Resources.Load("ui/MessageBox/MessageBoxHeroRecharge") as GameObject;
                break;

            case MessageBoxType.HeroLevelUpNew:
                go = Resources.Load("ui/MessageBox/MessageBoxHeroLevelUpNew") as GameObject;
                break;

            case MessageBoxType.ServerNotice:
                go = Resources.Load("ui/MessageBox/MessageBoxServerNotice") as GameObject;
                break;

            case MessageBoxType.ServerMaintainNotice:
                go = Resources.Load("ui/MessageBox/MessageBoxServerMaintain") as GameObject;
                break;

            case MessageBoxType.SellBagItem:
                go = Resources.Load("ui/MessageBox/MessageBoxSellBagItem") as GameObject;
                break;

            case MessageBoxType.BagEntrance:
                go = Resources.Load("ui/MessageBox/MessageBoxBagEntrance") as GameObject;
                break;

            case MessageBoxType.BagNewEntrance:
                go = Resources.Load("ui/MessageBox/MessageBoxBagNewEntrance") as GameObject;
                break;

            case MessageBoxType.AddChallengeCount:
                go = Resources.Load("ui/MessageBox/MessageBoxAddChallengeCount") as GameObject;
                break;

            case MessageBoxType.MultiItemUse:
                go = Resources.Load("ui/MessageBox/MessageBoxMultiItemUse") as GameObject;
                break;
             
            default:
                throw new ArgumentOutOfRangeException("type");
        }
        if (go != null)
        {
            go = UnityEngine.Object.Instantiate(go) as GameObject;
            go.transform.parent = UIManager.Instance.uiCamera.transform;
            go.transform.localScale = Vector3.one;
            MessageBoxBase message = go.GetComponent<MessageBoxBase>();
            // The depth comes from the component, for example -150 for MessageBoxMultiItemUse and
            // -200 for MessageBoxOkCancel, so each box type sits at a fixed depth.
            go.transform.localPosition = new Vector3(0, 0, message.ZPos);
            return message;
        }
        return null;
    }

    private void AddEvent(MsgBoxEventData eventData)
    {
        _eventQueue.Enqueue(eventData);
    }

    public void ClearEvent()
    {
        _eventQueue.Clear();
    }


   
    /// <summary>
    /// Returns null on an empty queue instead of letting Queue.Peek or Dequeue throw. dequeue
    /// chooses between removing the head and only looking at it.
    /// </summary>
    private MsgBoxEventData PeekNextEvent(bool dequeue)
    {
        if (_eventQueue.Count == 0)
        {
            return null;
        }
        else
        {
            if (dequeue)
            {
                return _eventQueue.Dequeue();
            }
            else
            {
                return _eventQueue.Peek();
            }
        }
    }

    /// <summary>
    /// Removes the head request and shows its box. Only the box types with cases below are handled;
    /// a request of any other type is dequeued and dropped with nothing shown.
    /// </summary>
    private void ExcNextEvent()
    {
        if (_eventQueue.Count == 0)
        {
            return;
        }

        MsgBoxEventData evt = _eventQueue.Dequeue();
        if (evt != null)
        {
            switch (evt.boxType)
            {
                case MessageBoxType.OkCancleCantClose:
                case MessageBoxType.OkCancel:
                    {
                        // Both OkCancel variants use the same box, because that box reports
                        // OkCancel as its BoxType and GetMessageBox matches on BoxType.
                        MessageBoxOkCancel okCancel = Instance.GetMessageBox(MessageBoxType.OkCancel) as MessageBoxOkCancel;
                        string title = string.Empty;
                        string msg = string.Empty;
                        string ok = string.Empty;
                        string cancel = string.Empty;
                        // Missing entries stay empty. For example, datas of {"Title", "Text",
                        // "OK"} leaves cancel empty, which makes MessageBoxOkCancel.Open show only
                        // the centered OK button.
                        if (evt.datas.Length > 0)
                        {
                            title = evt.datas[0];
                        }
                        if (evt.datas.Length > 1)
                        {
                            msg = evt.datas[1];
                        }
                        if (evt.datas.Length > 2)
                        {
                            ok = evt.datas[2];
                        }
                        if (evt.datas.Length > 3)
                        {
                            cancel = evt.datas[3];
                        }

                        // While the loading view's UI root is active, the box is parented to the
                        // loading view's camera; otherwise it goes under the normal UI camera.
                        // This runs on every request because the shared box may still sit under
                        // the other camera from an earlier one.
                        if (LoadManager.Instance.viewLoading != null && LoadManager.Instance.viewLoading.uiRoot.gameObject.activeSelf)
                            okCancel.transform.parent = LoadManager.Instance.viewLoading.uiCamera.transform;
                        else
                            okCancel.transform.parent = UIManager.Instance.uiCamera.transform;

                        // Position and scale are reset after reparenting; -200 matches the
                        // OkCancel box's ZPos.
                        okCancel.transform.localPosition = new Vector3(0, 0, -200);
                        okCancel.transform.localScale = Vector3.one;
                        okCancel.Open(title, msg, ok, cancel, evt.del, evt.delParam);
                        _curRunMsgBox = okCancel;
                        // Closability is first reset to true because the box instance is shared.
                        // Without this, an earlier OkCancleCantClose request would leave later
                        // plain OkCancel boxes unclosable.
                        okCancel.SetCanColse(true);

                        if (evt.boxType == MessageBoxType.OkCancleCantClose)
                            okCancel.SetCanColse(false);
                    }
                    break;

                case MessageBoxType.ServerNotice:
                    {
                        MessageBoxServerNotice serNoticeBox = Instance.GetMessageBox(MessageBoxType.ServerNotice) as MessageBoxServerNotice;
                        if (serNoticeBox != null)
                        {
                            _curRunMsgBox = serNoticeBox;
                            // ServerNotice requests carry only the text at index 0.
                            serNoticeBox.Open(evt.datas[0]);
                        }
                    }
                    break;

                case MessageBoxType.ServerMaintainNotice:
                    {
                        MessageBoxServerMaintainNotice serMaintainNoticeBox = Instance.GetMessageBox(MessageBoxType.ServerMaintainNotice) as MessageBoxServerMaintainNotice;
                        if (serMaintainNoticeBox != null)
                        {
                            string title = string.Empty;
                            string msg = string.Empty;
                            string ok = string.Empty;
                            string cancel = string.Empty;
                            if (evt.datas.Length > 0)
                            {
                                title = evt.datas[0];
                            }
                            if (evt.datas.Length > 1)
                            {
                                msg = evt.datas[1];
                            }
                            if (evt.datas.Length > 2)
                            {
                                ok = evt.datas[2];
                            }
                            if (evt.datas.Length > 3)
                            {
                                cancel = evt.datas[3];
                            }

                            // Same camera choice, placement and closability reset as the OkCancel
                            // branch, with the same four optional strings.
                            if (LoadManager.Instance.viewLoading != null && LoadManager.Instance.viewLoading.uiRoot.gameObject.activeSelf)
                                serMaintainNoticeBox.transform.parent = LoadManager.Instance.viewLoading.uiCamera.transform;
                            else
                                serMaintainNoticeBox.transform.parent = UIManager.Instance.uiCamera.transform;

                            serMaintainNoticeBox.transform.localPosition = new Vector3(0, 0, -200);
                            serMaintainNoticeBox.transform.localScale = Vector3.one;
                            serMaintainNoticeBox.Open(title, msg, ok, cancel, evt.del, evt.delParam);
                            _curRunMsgBox = serMaintainNoticeBox;
                            serMaintainNoticeBox.SetCanColse(true);

                            if (evt.boxType == MessageBoxType.OkCancleCantClose)
                                serMaintainNoticeBox.SetCanColse(false);
                        }
                    }
                    break;
            } //end of switch
        }
    }

    /// <summary>
    /// Once the running box is missing or inactive, clears it and shows the next queued request.
    /// Inactive means either its own IsActive is false or its GameObject is disabled. Each call
    /// shows at most one request, so queued boxes appear one after another as each closes.
    /// </summary>
    public void Update()
    {
        if (_curRunMsgBox == null
            || (_curRunMsgBox != null && ((!_curRunMsgBox.IsActive() || !_curRunMsgBox.gameObject.activeSelf))))
        {
            _curRunMsgBox = null;
            ExcNextEvent();
        }
    }

    /// <summary>
    /// Advances a chain of server notices. If the running box is a server notice and the next
    /// queued request is also one, its text is swapped into the open box and that request is
    /// dequeued, so no new box opens. Otherwise the notice box is closed and Update can show
    /// whatever is queued next. Does nothing when the running box is not a server notice.
    /// </summary>
    public void ShowNextSystemNoticeIfExist()
    {
        if (_curRunMsgBox != null && _curRunMsgBox is MessageBoxServerNotice)
        {
            MsgBoxEventData nextEvt = PeekNextEvent(false);
            if (nextEvt != null && nextEvt.boxType == MessageBoxType.ServerNotice)
            {
                MessageBoxServerNotice curServerMessageBox = _curRunMsgBox as MessageBoxServerNotice;

                // The head is only peeked until its text is applied, so a request of another type
                // at the head stays queued for Update.
                curServerMessageBox.Text = nextEvt.datas[0];

                PeekNextEvent(true);

                // sfx for show next content
                AudioManager.Instance.PlayClip("sfx_inform_tapnext", AudioManager.AudioType.sfx, false, false);
            }
            else
            {
                // sfx for close the box
                AudioManager.Instance.PlayClip("sfx_inform_tapclose", AudioManager.AudioType.sfx, false, false);
                _curRunMsgBox.Close();
            }
        }
    }

    /// <summary>
    /// Returns the existing box whose BoxType equals type, or else creates one and keeps it for
    /// reuse. A null creation result is not stored, so the next call tries the load again.
    /// </summary>
    public MessageBoxBase GetMessageBox(MessageBoxType type)
    {
        foreach (MessageBoxBase messageBoxBase in _messageBoxList)
        {
            if (messageBoxBase.BoxType == type)
            {
                return messageBoxBase;
            }
        }
        MessageBoxBase messageBox = CreateMessageBox(type);
        if (messageBox != null)
        {
            _messageBoxList.Add(messageBox);
        }
        return messageBox;
    }

    /// <summary>
    /// Closes the running box only while it is active and reports through IsWaitDel that it waits
    /// on del. Any other box is left open.
    /// </summary>
    public void CloseWaitDelBox(ItemButton.OnButtonIdxPressedDelegate del)
    {
        if (_curRunMsgBox != null && _curRunMsgBox.IsActive()
            && _curRunMsgBox.IsWaitDel(del))
        {
            _curRunMsgBox.Close();
        }
    }

    /// <summary>
    /// Opens the cost box at once, bypassing the queue, and makes it the running box, so queued
    /// requests wait until it becomes inactive.
    /// </summary>
    public void OpenMessageBoxCost(string tile, string msg, string subMsg, string subIcon, ItemButton.OnButtonIdxPressedDelegate del, int delParam = 0, MessageBoxCost.OnRefreshMsgContentDelegate refreshDel = null)
    {
        MessageBoxCost messageBoxCost = Instance.GetMessageBox(MessageBoxType.Cost) as MessageBoxCost;
        messageBoxCost.Open(tile, msg, subMsg, subIcon, del, delParam, refreshDel);
        _curRunMsgBox = messageBoxCost;
    }
    
    /// <summary>
    /// Goes through GetMessageBox, so checking a type never shown before instantiates its prefab.
    /// </summary>
    public bool IsMessageBoxActive(MessageBoxType messageBoxType)
    {
        MessageBoxBase messageBoxCost = Instance.GetMessageBox(messageBoxType);
        return messageBoxCost.IsActive();
    }

    /// <summary>
    /// Opens immediately and becomes the running box, like the other direct Open methods.
    /// </summary>
    public void OpenMessageBoxCostOkCancel(string tile, string msg, string subMsg1, string subIcon1, string subMsg2, string subIcon2,
                                            string ok, string cancel, ItemButton.OnButtonIdxPressedDelegate del, int delParam)
    {
        MessageBoxCostOkCancel messageBoxCostOkCancel = Instance.GetMessageBox(MessageBoxType.CostOkCancel) as MessageBoxCostOkCancel;
        messageBoxCostOkCancel.Open(tile, msg, subMsg1, subIcon1, subMsg2, subIcon2, ok, cancel, del, delParam);
        _curRunMsgBox = messageBoxCostOkCancel;
    }

    /// <summary>
    /// Opens at once. With an empty cancel label, the price box shows a single centered OK button.
    /// </summary>
    public void OpenMessageBoxOkCancelPrice(string tile, string msg, string subMsg1, string subIcon1,
                                            string ok, string cancel, ItemButton.OnButtonIdxPressedDelegate del, int delParam = 0)
    {
        MessageBoxOkCancelPrice messageBoxOkCancelPrice = Instance.GetMessageBox(MessageBoxType.OkCancelPrice) as MessageBoxOkCancelPrice;
        messageBoxOkCancelPrice.Open(tile, msg, subMsg1, subIcon1, ok, cancel, del, delParam);
        _curRunMsgBox = messageBoxOkCancelPrice;
    }

    public void OpenMessageBoxEnterShop(string tile, string msg, string icon, ItemButton.OnButtonIdxPressedDelegate del, int delParam)
    {
        MessageBoxEnterShop messageBoxEnterShop = Instance.GetMessageBox(MessageBoxType.EnterShop) as MessageBoxEnterShop;
        messageBoxEnterShop.Open(tile, msg, icon, del, delParam);
        _curRunMsgBox = messageBoxEnterShop;
    }

    /// <summary>
    /// Only queues the notice. It appears when Update finds no active running box, or its text
    /// replaces an open notice's text through ShowNextSystemNoticeIfExist.
    /// </summary>
    public void OpenMessageBoxServerNotice(string msg)
    {
        MsgBoxEventData eventData = new MsgBoxEventData();
        eventData.boxType = MessageBoxType.ServerNotice;
        eventData.datas = new string[1];
        eventData.datas[0] = msg;
        AddEvent(eventData);
    }

    /// <summary>
    /// Opens at once as the running box; confirmFunc is handed to the sell box.
    /// </summary>
    public void OpenMessageBoxSellBagItem(int itemId, MessageBoxSellBagItem.OnSellBagItemConfirm confirmFunc)
    {
        MessageBoxSellBagItem messageBoxSellBagItem = Instance.GetMessageBox(MessageBoxType.SellBagItem) as MessageBoxSellBagItem;
        messageBoxSellBagItem.Open(itemId, confirmFunc);
        _curRunMsgBox = messageBoxSellBagItem;
    }
 
    public void OpenMessageBoxHeroRecharge(HeroBase hero,int skillIdx, ItemButton.OnButtonIdxPressedDelegate del)
    {
        MessageBoxHeroRecharge messageBoxHeroRecharge = Instance.GetMessageBox(MessageBoxType.HeroRecharge) as MessageBoxHeroRecharge;
        messageBoxHeroRecharge.Open(hero,skillIdx, del);
        _curRunMsgBox = messageBoxHeroRecharge;
    }

    /// <summary>
    /// Queues the request instead of showing it. An active running box of another BoxType is closed
    /// first so that Update can reach this request. A running box of the same type is left open,
    /// and the request waits behind it. An empty cancel label produces a single-button box.
    /// </summary>
    public void OpenMessageBoxOkCancel(string tile, string msg, string ok, string cancel, ItemButton.OnButtonIdxPressedDelegate del = null, int delParam = 0, MessageBoxType boxType = MessageBoxType.OkCancel)
    {
        if (_curRunMsgBox != null && _curRunMsgBox.IsActive() && _curRunMsgBox.BoxType != boxType)
        {
            _curRunMsgBox.Close();
        }

        MsgBoxEventData eventData = new MsgBoxEventData();
        eventData.boxType = boxType;
        eventData.datas = new string[4];
        eventData.datas[0] = tile;
        eventData.datas[1] = msg;
        eventData.datas[2] = ok;
        eventData.datas[3] = cancel;
        eventData.del = del;
        eventData.delParam = delParam;
        AddEvent(eventData);
    }

    public void OpenMessageBoxHeroLevelUpNew(HeroBase heroInfo, int lastLevel, ItemButton.OnButtonIdxPressedDelegate onClose = null)
    {
        MessageBoxHeroLevelUpNew messageBoxHeroLevelUp = Instance.GetMessageBox(MessageBoxType.HeroLevelUpNew) as MessageBoxHeroLevelUpNew;
        // lastLevel is passed after onClose, following the box's own parameter order.
        messageBoxHeroLevelUp.Open(heroInfo, onClose, lastLevel);
        _curRunMsgBox = messageBoxHeroLevelUp;
    }

    public void OpenMessageBoxInventoryInfo(EquipmentInfo info)
    {
        MessageBoxInventoryInfo messageBoxInventoryInfo = Instance.GetMessageBox(MessageBoxType.InventoryInfo) as MessageBoxInventoryInfo;
        messageBoxInventoryInfo.Open(info);
        _curRunMsgBox = messageBoxInventoryInfo;
    }

    public void OpenMessageBoxBagEntrance()
    {
        MessageBoxBagEntrance bagEntrance = Instance.GetMessageBox(MessageBoxType.BagEntrance) as MessageBoxBagEntrance;
        bagEntrance.Open();
        _curRunMsgBox = bagEntrance;
    }

    public void OpenMessageBoxBagNewEntrance()
    {
        MessageBoxBagNewEntrance bagEntrance = Instance.GetMessageBox(MessageBoxType.BagNewEntrance) as MessageBoxBagNewEntrance;
        bagEntrance.Open();
        _curRunMsgBox = bagEntrance;
    }

    /// <summary>
    /// Opens the item-use box at once as the running box. Its overflow warning later goes through
    /// this manager's queue.
    /// </summary>
    public void OpenMessageBoxMultiItemUse(int itemId, MessageBoxMultiItemUse.UseResConfirmDelegent delConfirm)
    {
        MessageBoxMultiItemUse box = Instance.GetMessageBox(MessageBoxType.MultiItemUse) as MessageBoxMultiItemUse;
        box.Open(itemId, delConfirm);
        _curRunMsgBox = box;
    }

    /// <summary>
    /// Works like IsMessageBoxActive for HeroLevelUpNew, creating that box on its first query.
    /// </summary>
    public bool IsShowHeroLevelUpMenu()
    {
        MessageBoxBase heroInfo = Instance.GetMessageBox(MessageBoxType.HeroLevelUpNew);
        return heroInfo.IsActive();
    }

    /// <summary>
    /// Opens at once and becomes the running box; onConfirmClick is handed to the box.
    /// </summary>
    public void OpenMessageAddChallengeCount(ItemButton.OnButtonIdxPressedDelegate onConfirmClick)
    {
        MessageBoxAddChallengeCount messageBoxAddChallengeCount = Instance.GetMessageBox(MessageBoxType.AddChallengeCount) as MessageBoxAddChallengeCount;
        messageBoxAddChallengeCount.Open(onConfirmClick);
        _curRunMsgBox = messageBoxAddChallengeCount;
    }
}

/*
 * Notice box with a title, a message and either one centered OK button or an OK and Cancel pair,
 * chosen on each call to Open. OK buttons go through OnSubmit with the caller's delegate and
 * parameter. Cancel closes the box only when the base allows closing. RefreshMeg rewrites the text
 * of a box that is already open.
 */
using UnityEngine;

[AddComponentMenu("UI/MessageBox/MessageBoxOkCancel")]
internal class MessageBoxServerMaintainNotice : MessageBoxBase
{
	// Text Area 
	public UILabel title;
	public UILabel message;

	public ItemButton btnOk;
	public ItemButton btnCancel;
	
	public UILabel labelOk;
	public UILabel labelCancel;
	
	public ItemButton btnOkCenter;
	public UILabel labelOkCenter;

	protected override void Init()
	{
		base.Init();
		btnCancel.SetBtnCallback(0, OnClose);
	}
	
	public override float ZPos
	{
		get 
		{
			return -200f;
		}
	}

	void OnClose(int idx)
	{
		if(canClose) {
			DeActiveAnim();
		}
	}

	public void Open(string tile, string msg, string ok, string cancel, ItemButton.OnButtonIdxPressedDelegate del, int delParam)
	{
		ActiveAnim(false, true, false);

		title.text = tile;
		message.text = msg;	
		// An empty cancel text hides both paired buttons and uses the centered OK instead. In both
		// branches the delegate is stored, and delParam becomes the index that OnSubmit receives.
		if(cancel.Equals(string.Empty)){
			btnOk.gameObject.SetActive(false);
			btnCancel.gameObject.SetActive(false);
			if(!btnOkCenter.gameObject.activeSelf){
				btnOkCenter.gameObject.SetActive(true);
			}
			_submitDel = del;
			btnOkCenter.SetBtnCallback(delParam, OnSubmit);
			labelOkCenter.text = ok;
		}else{
			btnOkCenter.gameObject.SetActive(false);
			if(!btnOk.gameObject.activeSelf){
				btnOk.gameObject.SetActive(true);
			}
			if(!btnCancel.gameObject.activeSelf){
				btnCancel.gameObject.SetActive(true);
			}
			_submitDel = del;
			btnOk.SetBtnCallback(delParam, OnSubmit);
			labelOk.text = ok;
			labelCancel.text = cancel;
		}
		
		// While an event is running, the event state is flagged that a message box has popped up.
		if (EventManage.Instance.GetEventRun) {
			EventState.Instance.SetIsMessageBoxPop = true;
		}
	}

	public void RefreshMeg(string tile, string msg){
		title.text = tile;
		message.text = msg;	
	}

	public override void Close()
	{	
		OnClose(0);
	}
	
	public override MessageBoxManager.MessageBoxType BoxType
	{
		get {return MessageBoxManager.MessageBoxType.ServerMaintainNotice;}
	}
}

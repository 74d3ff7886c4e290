/*
 * System notice popup with an NPC head beside the message. Init creates the head under NpcRoot and
 * wires a full-screen collider, so a click anywhere asks the manager to show the next queued
 * notice. Opening skips the base delayed activation. Instead it places the box at its depth and
 * plays a scale-in of the message with a sound and a slide-up of the head.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("UI/MessageBox/MessageBoxOkCancel")]
internal class MessageBoxServerNotice : MessageBoxBase
{
	public UILabel message;
	
	public Transform MsgRoot;
	public Transform NpcRoot;
	public ItemButton FullScreenCollider;
	
	protected Transform Npc;
	
	public string Text
	{
		set{message.text  = value;}
	}
	
	protected override void Init ()
	{
		base.Init ();
		FullScreenCollider.SetBtnCallback(0, OnContinueClick);
		GameEventViewManage gameEventViewManage = GameEventViewManage.Instance;
		// The head is created only when none exists yet and the event view manager is present. It
		// is centered in NpcRoot and scaled to 0.75.
		if( this.Npc == null && gameEventViewManage != null )
		{
			GameObject objNpcModel = Instantiate( gameEventViewManage.WomenHeadPrefab) as GameObject;
			if(objNpcModel != null)
			{
				this.Npc = objNpcModel.transform;
				this.Npc.transform.parent = this.NpcRoot;
				this.Npc.localPosition = Vector3.zero;
				this.Npc.localScale = new Vector3(0.75f, 0.75f, 1.0f);
			}
		}
	}
	
	void OnContinueClick(int idx)
	{
		MessageBoxManager.Instance.ShowNextSystemNoticeIfExist();
	}
	
	public override float ZPos
	{
		get 
		{
			return -200f;
		}
	}
    
	protected override IEnumerator DelayActive(bool isPlayAnimation)
	{
		// Placement and animation happen at once, and the single yield just ends the coroutine.
		base.transform.localPosition = new Vector3(0.0f, 0.0f, this.ZPos);
		DoAnimation();
		yield return null;
	}
	
	protected override void DoAnimation()
	{
		TweenScale ts = UITweener.Begin<TweenScale>(MsgRoot.gameObject, 0.25f);
		ts.from = new Vector3(0.01f, 0.01f, 1.0f);
		ts.to = Vector3.one;
		ts.style = UITweener.Style.Once;
		ts.method = UITweener.Method.EaseOut;
		ts.Play(true);
		AudioManager.Instance.PlayClip("sfx_inform_music", AudioManager.AudioType.sfx, false, false);

		TweenPosition tp = UITweener.Begin<TweenPosition>(NpcRoot.gameObject, 0.25f);
		// The head rises from y -400 to -174 over 0.25 seconds while the message scales up from
		// 0.01.
		tp.from = new Vector3(-237f, -400f, -1f);
		tp.to = new Vector3(-237f, -174f, -1f);
		tp.style = UITweener.Style.Once;
		tp.method = UITweener.Method.EaseOut;
		tp.Play(true);
	}
	
	void OnClose(int idx)
	{
		DeActiveAnim();
	}

	public void Open(string msg)
	{
		ActiveAnim(false, true, false);
		Text = msg;
	}
	
	protected override bool EnableShowHideAnimation
	{
		get
		{
			return true;
		}
	}
	
	public override void Close()
	{	
		OnClose(0);	
	}
	
	public override MessageBoxManager.MessageBoxType BoxType
	{
		get {return MessageBoxManager.MessageBoxType.ServerNotice;}
	}
}

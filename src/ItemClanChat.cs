/*
 * Renders one clan chat message as a table row: the sender's name with title, level, text and time
 * since sending, plus a leader tag when the sender is the clan's manager. The background height
 * follows the message's size, and a collider is added so the row receives clicks. OnClick asks the
 * clan UI for a visit popup for the sender at this row's height, and UnSelect asks to hide it.
 */
using UnityEngine;

public class ItemClanChat : TableItemBase 
{
	public UILabel playerName;
	public UILabel playerLv;
	public UILabel clanPost;
	public UILabel clanMsg;
	public UILabel msgTime;

	public UISprite SpriteBackground;
	
	private long _clanId;
	private long _playerId;

	private ItemClanChatInfoData _data;

	private void FillData(ItemClanChatInfoData data)
	{
		_playerId = data.msg.SourcePlayerId;
		_data = data;

		playerName.text = TitleManager.FillPlayerNameWithTitle(data.msg.SourcePlayerName, data.msg.SourcePlayerTitle, TitleManager.FillStyle.TwoLineWithBrackets);
		playerLv.text = data.msg.SourcePlayerLevel.ToString();
		clanMsg.text = data.msg.ChatText;
		bool show = Level.Instance.PlayerRole.ClanManager.ManagerId == _playerId;
		clanPost.gameObject.SetActive (show);
		clanPost.text = Localization.instance.Get ("ALLIANCE_LEADER");

		// The server time is in milliseconds, so the difference is divided by 1000 to get seconds:
		// a message sent 90500 ms ago shows about 90 seconds.
		msgTime.text = TimerManager.GetTimePassedDesc((TimerManager.GetMillisecondFromNow() - data.msg.MsgTimeInServer) / 1000);

		UIPanel panel = gameObject.GetComponent<UIPanel>();

		// A UIPanel on the row is destroyed, so its widgets are drawn by the enclosing panel.
		if (panel != null)
			GameObject.DestroyImmediate(panel);


		Vector3 scale = SpriteBackground.transform.localScale;
		// The height is 20 units per unit of relative text height plus 30, and never less than 80.
		// A relative height of 3 gives 90; a height of 2 gives 70, which is raised to 80.
		scale.y = Mathf.Clamp(clanMsg.relativeSize.y * 20f + 30, 80f, float.MaxValue);
		SpriteBackground.transform.localScale = scale;

		// The collider is added after the resize, so it can cover the new background size.
		NGUITools.AddWidgetCollider(gameObject);
	}

	public override void FillData (ITableItemData data)
	{
		ItemClanChatInfoData val = data as ItemClanChatInfoData;
		FillData(val);
	}

	void OnClick() 
	{
		UIClanMsg.SendUIClanMsg(MsgUIClanDefine.PopupVisit, new UIClanMsg.PopupVisitData() { PlayerId = _data.msg.SourcePlayerId, PositionY = transform.position.y});
		
	}

	void UnSelect()
	{
		UIClanMsg.SendUIClanMsg(MsgUIClanDefine.HideVisit);
	}

}

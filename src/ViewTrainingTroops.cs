/*
 * Shows training for one barracks in a single sub view held in a clip panel, and lets the player
 * step between constructed barracks. Switching takes two tweens: the click slides the sub view out
 * and fades the panel, and the finish callback moves to the next or previous barracks, refreshes,
 * and slides the view back in from the opposite side. _barracks is the shared state that OpenView
 * sets and that the switch callbacks, refreshes and building messages read.
 */
using System.Collections.Generic;
using UnityEngine;

[UnityEngine.AddComponentMenu("UI/Views/ViewTrainingTroops")]
internal class ViewTrainingTroops : ViewBase
{
	public UILabel trainingCapacity;

	private BuildingBarracks _barracks;

	public GameObject SubViewPrefeb;

	public ItemButton PreviousBarrack;

	public ItemButton NextBarrack;

	public UIPanel SubViewClipPanel;

	protected SubViewTrainingTroops TrainningSubViews;

	protected int CurrViewIdx;

	protected int OtherViewIdx
	{
		get
		{
			if (CurrViewIdx == 0)
			{
				return 1;
			}
			return 0;
		}
	}

	/// <summary>
	/// The sub view is created only once, on the first Init, and parented to the clip panel at zero
	/// offset and unit scale.
	/// </summary>
	protected override void Init()
	{
		base.Init();
		if (TrainningSubViews == null)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(SubViewPrefeb) as GameObject;
			if (gameObject != null)
			{
				SubViewTrainingTroops component = gameObject.GetComponent<SubViewTrainingTroops>();
				gameObject.transform.parent = SubViewClipPanel.transform;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localScale = Vector3.one;
				TrainningSubViews = component;
			}
		}
		RegiestTipEvent();
		PreviousBarrack.SetBtnCallback(0, OnPreviousBarrackClick);
		NextBarrack.SetBtnCallback(0, OnNextBarrackClick);
	}

	private void OnPreviousBarrackClick(int idx)
	{
		SwitchSubView(Vector3.zero, new Vector3(400f, 0f, 0f), false, OnPreviousFadeOut);
	}

	/// <summary>
	/// Next slides the current view left to -400; OnNextFadeOut then brings the new barracks in
	/// from +400 to 0, so the motion reads as one continuous swipe.
	/// </summary>
	private void OnNextBarrackClick(int idx)
	{
		SwitchSubView(Vector3.zero, new Vector3(-400f, 0f, 0f), false, OnNextFadeOut);
	}

	private void OnNextFadeOut(UITweener tween)
	{
		_barracks = Level.Instance.GetNextBarrack(_barracks);
		TrainningSubViews.RefreshView(_barracks);
		UpdateTrainingStatus();
		SwitchSubView(new Vector3(400f, 0f, 0f), Vector3.zero, true);
	}

	private void OnPreviousFadeOut(UITweener tween)
	{
		_barracks = Level.Instance.GetPreviousBarrack(_barracks);
		TrainningSubViews.RefreshView(_barracks);
		UpdateTrainingStatus();
		SwitchSubView(new Vector3(-400f, 0f, 0f), Vector3.zero, true);
	}

	/// <summary>
	/// Both tweens last 0.1 seconds. Only the position tween carries onFinished, so the fade-out
	/// callback fires once, when the slide ends.
	/// </summary>
	private void SwitchSubView(Vector3 from, Vector3 to, bool fadein, UITweener.OnFinished onFinished = null)
	{
		TweenPosition tweenPosition = UITweener.Begin<TweenPosition>(TrainningSubViews.gameObject, 0.1f);
		tweenPosition.from = from;
		tweenPosition.to = to;
		tweenPosition.onFinished = onFinished;
		tweenPosition.method = UITweener.Method.EaseIn;
		TweenAlpha tweenAlpha = UITweener.Begin<TweenAlpha>(SubViewClipPanel.gameObject, 0.1f);
		tweenAlpha.from = (fadein ? 0.001f : 1f);
		tweenAlpha.to = (fadein ? 1f : 0.001f);
		tweenAlpha.method = UITweener.Method.EaseIn;
	}

	public void UpdateTrainingStatus()
	{
		TrainningSubViews.UpdateTrainingStatus();
		TrainningSubViews.UpdateTrainingTime();
		// The capacity label is written only for a built barracks. For example, 3 queued at a
		// level whose QueueLength is 20 shows the localized prefix followed by 3/20.
		if (_barracks.BuildingLevel > 0)
		{
			trainingCapacity.text = Localization.instance.Get("BARRACKS_OPEN") + _barracks.LengthNow + "/" + _barracks.GetPropertyData(_barracks.BuildingLevel).QueueLength;
		}
	}

	public void OpenView(BuildingBarracks barracks)
	{
		_barracks = barracks;
		ActiveAnim();
	}

	private void CheckSwitchButton()
	{
		// Buildings of type 8 are counted; fewer than two hides both arrow buttons, and two or
		// more shows them.
		List<BuildingBase> toSave = new List<BuildingBase>();
		Level.Instance.PlayerRole.GetAllBuildingConstructedByType(8, toSave);
		if (toSave.Count < 2)
		{
			NextBarrack.gameObject.SetActive(false);
			PreviousBarrack.gameObject.SetActive(false);
		}
		else
		{
			NextBarrack.gameObject.SetActive(true);
			PreviousBarrack.gameObject.SetActive(true);
		}
	}

	public override void RefreshView()
	{
		base.RefreshView();
		if (!(_barracks == null))
		{
			CheckSwitchButton();
			TrainningSubViews.RefreshView(_barracks);
			UpdateTrainingStatus();
		}
	}

	protected override void RegisterLister()
	{
		MsgCenter.GUICenter.AddListener(OnBuildingMsg, MsgInternalDefine.Building);
	}

	protected override void UnRegisterLister()
	{
		MsgCenter.GUICenter.RemoveListener(OnBuildingMsg, MsgInternalDefine.Building);
	}

	private void OnBuildingMsg(MsgBase msg)
	{
		// Unity's overloaded equality reports a destroyed component as null, so a message arriving
		// after the view is destroyed is ignored.
		if (this == null)
		{
			return;
		}
		MsgBuilding msgBuilding = msg as MsgBuilding;
		if (msgBuilding.msgType == MsgBuildingDefine.StartProduce && _barracks != null)
		{
			UpdateTrainingStatus();
		}
		CheckSwitchButton();
	}

	public int GetBarracksLengthNow
	{
		get
		{
			if (_barracks != null && _barracks.BuildingLevel > 0)
			{
				return _barracks.LengthNow;
			}
			return 0;
		}
	}

	private void RegiestTipEvent()
	{
		EventButton eventButton = btnClose.GetComponent<EventButton>();
		if (eventButton == null)
		{
			eventButton = btnClose.gameObject.AddComponent<EventButton>();
		}
		eventButton.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnTrainBack);
	}

	protected override void OnUpdate()
	{
		if (!(_barracks == null))
		{
			UpdateTrainingStatus();
		}
	}
}

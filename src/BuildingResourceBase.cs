/*
 * Base for resource buildings that show a collect button over the building and report collections
 * to the server. Subclasses decide visibility, frame and amount through CanShowCollect,
 * CanCollectAll and CollectResource, and write their own map record in SyncResource2MapData.
 * SubUpdate refreshes the button while the building is unselected, and selecting the building
 * collects at once. Collections build up in a pending event until GetNotSyncCollectEventData
 * drains it into a message record.
 */
using System;
using UnityEngine;
using AutoGenerate.Type;

public abstract class BuildingResourceBase : BuildingBase
{
	protected ItemButton	_btnCollect;
	private bool _bShowCollect;
	private bool _bCollectAll;

	protected long _lastCheckTime;//seconds
	private long _produceRecordTime;

    protected BuildingResourceBase(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize)
		: base(role, tilemap, pos, buildingType, buildSize, blockSize)
	{
	}

	protected override void CreateUI()
	{
		base.CreateUI();
        _bShowCollect = false;
	}

    #region 下面的按钮

	protected abstract bool CanShowCollect();
	protected abstract bool CanCollectAll();
	protected abstract bool IsFull();

    /// <summary>
    /// Needs a top hint manager. The first call takes a button from the pool, wires its callback to
    /// OnCollect and registers it as a top hint; every call then shows and repositions it.
    /// </summary>
    protected virtual void ShowCollect()
	{
        if (_topHintManager == null)
        {
            return;
        }
        
        if (_btnCollect == null)
		{
			var go = ObjectPoolManager.Instance.CreateObject("ui/BtnResourceCollect");
			go.name = ((BuildingType) BuildingType).ToString() + "_btnCollect";
			_btnCollect = go.GetComponentInChildren<ItemButton>();
            Level.Instance.AttachGameUI(_btnCollect.transform);

            _btnCollect.SetBtnCallback(0, OnCollect);
            _btnCollect.DeActive();
            _topHintManager.Add(go, TopHintType.BtnResourceCollect, 4);
            _topHintManager.Sort();
        }

        _topHintManager.Show(TopHintType.BtnResourceCollect);
        _topHintManager.RePosition();
        
        _btnCollect.transform.localScale = Vector3.one;
	}

    /// <summary>
    /// Returns the button to the pool, so the next show creates a fresh one.
    /// </summary>
    protected void HideCollect()
    {
        
        if (_topHintManager == null)
        {
            return;
        }


        if (_btnCollect == null)
        {
            return;
        }

        _topHintManager.Remove(_btnCollect.gameObject);
        ObjectPoolManager.Instance.RemoveObject("ui/BtnResourceCollect", _btnCollect.gameObject);
        _btnCollect = null;
    }

	/// <summary>
	/// Acts only in Building mode, and only when the requested state differs from the last one. A
	/// false bCollectAll picks the ResourceCollectStatusRed frame, and a true one picks
	/// ResourceCollectStatus.
	/// </summary>
	private void ShowCollect(bool bShow, bool bCollectAll = false)
	{
        if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Building)
        {
            return;
        }
		if (_bShowCollect == bShow && _bCollectAll == bCollectAll)
		{
			return;
		}

		_bShowCollect = bShow;
		_bCollectAll = bCollectAll;
		
		
		if (bShow) // 选中状态是不显示
		{
            ShowCollect();

			bool bCanCollect = ! bCollectAll;
            _btnCollect.SetFrameSprite(bCanCollect ? "ResourceCollectStatusRed" : "ResourceCollectStatus");
		}
		else
		{
			HideCollect();
		}

	}

    /// <summary>
    /// Reset resourece production.
    /// </summary>
    public void OnCollect(int idx)
    {
        //idle --> idle  reset resource production
        int goldOrManaNum = CollectResource();

        // Records the amount for the server before the subclass writes its map record.
        AddCollectEvent(goldOrManaNum);

        SyncResource2MapData();
    }



    protected abstract int CollectResource();

    /// <summary>
    /// Pending collection, filled by AddCollectEvent and drained by GetNotSyncCollectEventData.
    /// </summary>
    private readonly CollectEvent _collectNotSyncEvent = new CollectEvent();
    protected void AddCollectEvent(int num)
    {
        // Accumulates only positive amounts, for the player's own role, in Building mode, outside
        // events. Collecting 30 and then 20 before a drain leaves 50, stamped with the latest
        // _lastCheckTime.
        if (!EventManage.Instance.GetEventRun && Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && _role == Level.Instance.PlayerRole && num > 0)
        {
            _collectNotSyncEvent.bSynced = true;
            _collectNotSyncEvent.collectNum += num;
            _collectNotSyncEvent.collectTime = _lastCheckTime;
        }
    }

    /// <summary>
    /// Returns one record covering everything pending and resets the event, or returns null when
    /// nothing is pending.
    /// </summary>
    public Message.CollectResourceMacro GetNotSyncCollectEventData()
    {
        if (_collectNotSyncEvent.bSynced)
        {
            Message.CollectResourceMacro record = new Message.CollectResourceMacro(id, _collectNotSyncEvent.collectNum, _collectNotSyncEvent.collectTime);

            _collectNotSyncEvent.bSynced = false;
            _collectNotSyncEvent.collectNum = 0;
            _collectNotSyncEvent.collectTime = 0;

            return record;
        }
        return null;
    }

    protected class CollectEvent
    {
        public int collectNum;
        public long collectTime;

        /// <summary>
        /// True while a collection is waiting to be sent.
        /// </summary>
        public bool bSynced;
    }

    #endregion


    protected override void SubUpdate()
    {
        base.SubUpdate();
        if (!_isSelected)
        {
            ShowCollect(CanShowCollect(), CanCollectAll());
        }
    }

    public override void OnSelect()
    {
        if(IsDestroyed())
        {
            return;
        }        
        _isSelected = true;

        // Selecting while the button shows collects immediately and hides the button. _isSelected
        // is set first so SubUpdate will not show the button again.
        if (_bShowCollect)
        {
            OnCollect(0);
            ShowCollect(false, false);
        }

        base.OnSelect();
    }

    /// <summary>
    /// Deselecting refreshes the button at once instead of waiting for the next SubUpdate.
    /// </summary>
    public override void OnPullDown(bool onlyRelease)
    {
        base.OnPullDown(onlyRelease);
        _isSelected = false;
        ShowCollect(CanShowCollect(), CanCollectAll());
    }

    protected abstract void SyncResource2MapData();

    public override BuildingRecord CreateBuildingRecord()
    {
        return new RecordBuildingResource();
    }
}

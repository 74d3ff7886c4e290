/*
 * Drives a grid of ItemDropTroopBtn slots for skills or troops. Filling the grid gives each button
 * its data, deselects it and attaches tip events to the first two slots according to btnType.
 * _btnSelect keeps a single selection, which OnSelect replaces. The index-based refresh helpers
 * ignore out-of-range or wrongly typed slots. SelIdx, SelType and GetItemPos translate between
 * slot index and button type.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("UI/Panels/PanelSelDropTypeList")]
public class PanelSelDropTypeList : PanelGrid
{
    /// <summary>
    /// Equals is called on this value for slots 0 and 1, so it must be set before the grid is
    /// filled.
    /// </summary>
    public string btnType = null;
    private ItemDropTroopBtn _btnSelect;
    public bool bFlipInOdd = true;

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        // Cleared because every button is deselected below, so no stale selection survives a
        // refill.
        _btnSelect = null;
        for (int i = 0; i < data.Count; i++)
        {
            var button = _buttons[i] as ItemDropTroopBtn;
            if (button == null)
            {
                continue;
            }
            button.FillData(data[i] as ItemTrainedSlotData,i);
            //set beginning button
            button.Select(false);
            // Tip registration depends on the slot index, not on the slot's data.
            RegiestTipEvent(button, i, btnType);
        }
    }

    /// <summary>
    /// Only indices 0 and 1 get a tip type, Skill1/Unit1 and Skill2/Unit2; any other btnType value
    /// registers nothing.
    /// </summary>
    protected void RegiestTipEvent(ItemDropTroopBtn btn, int index, string btnType)
    {
        EventButton eventButton = null;
        switch (index)
        {
            case 0:
                if (btnType.Equals("Skill"))
                {
                    eventButton = GetBtnComponent(btn);
                    eventButton.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnSkill1);
                }
                else if (btnType.Equals("Troop"))
                {
                    eventButton = GetBtnComponent(btn);
                    eventButton.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnUnit1);
                }
                break;
            case 1:
                if (btnType.Equals("Skill"))
                {
                    eventButton = GetBtnComponent(btn);
                    eventButton.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnSkill2);
                }
                else if (btnType.Equals("Troop"))
                {
                    eventButton = GetBtnComponent(btn);
                    eventButton.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnUnit2);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reuses an existing EventButton so that repeated fills do not stack extra components on the
    /// same object.
    /// </summary>
    protected EventButton GetBtnComponent(ItemDropTroopBtn btn)
    {
        var eventButton = btn.GetComponent<EventButton>();
        if (eventButton == null)
        {
            eventButton = btn.gameObject.AddComponent<EventButton>();
        }
        return eventButton;
    }

    /// <summary>
    /// Refills one slot and then makes it the selected one.
    /// </summary>
    public void RefreshItemData(ItemTrainedSlotData data,int idx)
    {
        if (idx < 0 || idx >= _buttons.Count)
        {
            return;
        }

        var button = _buttons[idx] as ItemDropTroopBtn;
        if (button == null)
        {
            return;
        }
        button.FillData(data,idx);
        OnSelect(idx);
    }


    public void RefreshCount(ItemTrainedSlotData data, int idx)
    {
        if (idx < 0 || idx >= _buttons.Count)
        {
            return;
        }

        var button = _buttons[idx] as ItemDropTroopBtn;
        if (button == null)
        {
            return;
        }
        button.RefreshCount(data);
    }
	
	public void UpdateCdProgress(int idx,float slideValue)
	{
		if (idx < 0 || idx >= _buttons.Count)
        {
            return;
        }

        var button = _buttons[idx] as ItemDropTroopBtn;
        if (button == null)
        {
            return;
        }
        button.UpdateCdProgress(slideValue);
	}

    /// <summary>
    /// A negative idx only clears the selection; idx has no upper-bound check here, so it must be
    /// below _buttons.Count.
    /// </summary>
    public void OnSelect(int idx)
    {
        if(_btnSelect != null)
            _btnSelect.Select(false);

        _btnSelect = null;

        if (idx < 0)
        {
            return;
        }
        var item = _buttons[idx] as ItemDropTroopBtn;
        item.Select(true);
        _btnSelect = item;
    }
    /// <summary>
    /// Returns the index of the first button whose type matches, or -1; every element must be an
    /// ItemDropTroopBtn because the cast result is not null-checked.
    /// </summary>
    public int SelIdx(int type)
    {
        for (int i = 0; i < _buttons.Count; ++i)
        {
            var item = _buttons[i] as ItemDropTroopBtn;
            if (item.type == type)
                return i;
        }
        return -1;
    }
    public int SelType(int idx)
    {
        var item = _buttons[idx] as ItemDropTroopBtn;
        return item.type;
    }
    /// <summary>
    /// Returns the world position of the first matching button; Vector3.zero means no match, which
    /// cannot be told apart from a button sitting at the origin.
    /// </summary>
    public Vector3 GetItemPos(int type)
    {

        int index = 0;
        foreach (var item in _buttons)
        {
            ItemDropTroopBtn btn = item as ItemDropTroopBtn;
            if (btn.type == type)
            {
                return _buttons[index].transform.position;
            }
            ++index;
        }
        return Vector3.zero;
    }

    public override void SetBtnEnable(bool enable)
    {
        for (var i = 0; i < _buttons.Count; i++)
        {
            var button = _buttons[i] as ItemDropTroopBtn;

            if (button == null)
            {
                continue;
            }
            button.SetBtnEnable(enable);
        }
    }
    public void SetBtnForbid(bool forbid)
    {
        for (var i = 0; i < _buttons.Count; i++)
        {
            var button = _buttons[i] as ItemDropTroopBtn;

            if (button == null)
            {
                continue;
            }
            button.SetBtnForbid(forbid);
        }
    }

    /// <summary>
    /// An out-of-range idx is ignored; the call goes through the element's own SetBtnEnable without
    /// a cast.
    /// </summary>
    public void SetBtnEnableSpecific(int idx,bool enable)
    {
        if(idx >= 0 && idx < _buttons.Count)
        {
            _buttons[idx].SetBtnEnable(enable);
        }
    }
}

/*
 * Dialog for selling an owned bag item. Open stores the item id and confirm callback and starts
 * the show animation. RefreshView reads the owned count and starts the quantity at that full
 * count. Plus and minus step the quantity with wrap-around, and UpdatePrice redraws the count and
 * price labels. Confirm passes the chosen quantity to OnSubmit and then to the callback.
 */
using UnityEngine;
using AutoGenerate.Data;
using Message;

[AddComponentMenu("UI/Views/MessageBoxSellBagItem")]
internal class MessageBoxSellBagItem : MessageBoxBase
{
	
	private const float ICON_WIDTH = 96f;
	
	public UILabel num;
	public UILabel title;
	public UILabel goldPrice;
	public UILabel manaPrice;
	
	public ItemButton minus;
	public ItemButton plus;
	
	public ItemButton confirm;
	public ItemButton btnclose;
	
	protected int itemId;
	protected int curCount;
	public delegate void OnSellBagItemConfirm(int id, int count);
	protected OnSellBagItemConfirm confirmDelegent;
	
	int _itemTotalCount;
	
	protected override void Init()
	{
		base.Init();
		plus.SetBtnCallback(0, OnPlusClick);
		minus.SetBtnCallback(0, OnMinusClick);
		confirm.SetBtnCallback(0, OnConfirmClick);
		btnclose.SetBtnCallback(0, OnClose);
	}
	
	void OnConfirmClick(int idx)
	{
		OnSubmit(curCount);
		
		if(confirmDelegent != null) {
			confirmDelegent(itemId, curCount);
		}
	}
	
	/// <summary>
	/// Stepping below 1 wraps to the full owned count: with 5 owned, minus at 1 gives 5.
	/// </summary>
	void OnMinusClick(int idx) {
		curCount--;
		if(curCount < 1) {
			curCount = ItemTotalCount;
		}
		UpdatePrice();
	}
	
	void UpdatePrice() {
		num.text = curCount + "/" + _itemTotalCount;
		
		int gold, mana;
		// Gold and mana totals come from ItemBagManager for the current quantity, so the prices
		// follow each step.
		ItemBagManager.GetSellItemPrice(itemId, curCount, out gold, out mana);

		goldPrice.text = gold+string.Empty;
		manaPrice.text = mana+string.Empty;
	}
	
	/// <summary>
	/// Stepping past the owned count wraps to 1: with 5 owned, plus at 5 gives 1.
	/// </summary>
	void OnPlusClick(int idx) {
		curCount++;
		if(curCount > ItemTotalCount) {
			curCount = 1;
		}
		UpdatePrice();
	}
	
	public int ItemTotalCount{
		get{return _itemTotalCount;}
	}
	
	public void Open(int ItemId,OnSellBagItemConfirm delConfirm)
	{
		// Ids of zero or below are ignored, and the previous id and callback stay in place.
		if(ItemId <= 0) {
			return;
		}
		itemId = ItemId;

		confirmDelegent = delConfirm;
		ActiveAnim(false, true, false);
	}
	
	public override MessageBoxManager.MessageBoxType BoxType
	{
		get {return MessageBoxManager.MessageBoxType.SellBagItem;}
	}
	
	public override void Close()
	{
		OnClose(0);
	}
	
	void OnClose(int idx)
	{
		DeActiveAnim();
	}
	
	public override void RefreshView()
	{
		base.RefreshView();
		
		ItemProperty pro = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(itemId);
		ItemMacro mac = Level.Instance.PlayerRole.ItemBagManager.GetOwnedItemById(itemId);
		_itemTotalCount = mac.Count;
		
		title.text = Localization.instance.Get("SELL_ITEM")+Localization.instance.Get(pro.ItemName);
		
		curCount = ItemTotalCount;
		
		UpdatePrice();
	}
}

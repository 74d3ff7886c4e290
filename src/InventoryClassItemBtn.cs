/*
 * Shows one inventory class entry as a button. FillData copies an InvetoryClassData into the
 * labels, icon and frame sprite, and picks the icon tint and clickability from its state. Clicks
 * reach OnClick, which hands the entry's FilterType, cast to int, to the data's onClicked
 * callback.
 */
using AutoGenerate;
using Message;
using UnityEngine;

[AddComponentMenu("UI/Views/InventoryClassItemBtn")]
class InventoryClassItemBtn : ItemBase
{
	protected const string disableBkg = "ItemClassDisable";
	protected const string normalBkg = "ItemClassNor";
	protected const string selectedBkg = "ItemClassSel";
	public UILabel name;
	public UILabel quantity;
	public UISprite icon;
	public UISprite background;
	public UISprite frame;
	public ItemButton btn;
    public InvetoryClassData Mydata = null;
	protected static readonly Color Normal = Color.white;
	protected static readonly Color Invalidate = Color.grey; 
	protected override void Init()
	{
		base.Init();
	}
	
	public void FillData(InvetoryClassData data)
	{	
		Mydata = data;
		name.text = data.name;
		quantity.text = data.quantity.ToString();
		icon.spriteName = data.icon;         
        background.gameObject.SetActive(false);
		switch(data.state)
		{
		   case  InvetoryClassData.State.Normal:
		   icon.color = Normal;
		   frame.spriteName = normalBkg;
		   break;
		   case  InvetoryClassData.State.Invalidate:
		   icon.color = Invalidate;
		   frame.spriteName = disableBkg;
		   break;
		   case InvetoryClassData.State.Selected:
		   icon.color = Normal;
		   frame.spriteName = selectedBkg;
		   break;
		}
		// Only the Invalidate state disables the button; a state outside the three cases keeps the
		// tint and frame from the previous fill.
		SetBtnEnable(data.state!=InvetoryClassData.State.Invalidate);
		btn.SetBtnCallback(0,OnClick);
	}

	private void OnClick(int idx)
	{   
		// The state is checked again here, besides the disabled button, so an Invalidate entry
		// never calls onClicked.
		if(Mydata != null && Mydata.onClicked != null &&  Mydata.state != InvetoryClassData.State.Invalidate )
		{
			Mydata.onClicked((int)Mydata.FilterType);
		}		
	}

	public override void SetBtnEnable(bool bEnable)
	{
		base.SetBtnEnable(bEnable);
		btn.SetClickEnable(bEnable);
	}
}

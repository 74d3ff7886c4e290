/*
 * Binds one ItemAddExpData entry to a list row. It sets the background sprite and title, and shows
 * the exp and cost widgets only when exp is positive. It then wires the select button to the
 * entry's index and callback and asks both position adjusters to lay out again. Reset only resets
 * the select button.
 */
using UnityEngine;

[AddComponentMenu("UI/Items/ItemAddExpButton")]
class ItemAddExpButton : ItemBase
{
	public UILabel exp;
	public UISprite expIcon;
	public UISprite bg;
	public UILabel cost;
	public UISprite costIcon;
	public UILabel title;
	public ItemButton btnSelect;
	public ItemPosAnchorAdjuster Adjuster;
	public ItemPosAnchorAdjuster Adjuster1; 
	ItemAddExpData _data;

	public void FillData (ItemAddExpData data)
	{
		_data = data;
		bg.spriteName = data.heroIcon;

		// An exp of zero or below hides all four exp and cost widgets, and their texts keep
		// whatever an earlier fill wrote.
		if(data.exp > 0)
		{
			exp.gameObject.SetActive(true);
			expIcon.gameObject.SetActive(true);
			cost.gameObject.SetActive(true);
			costIcon.gameObject.SetActive(true);
			exp.text = "" + data.exp;
			cost.text = "" + data.cost;
		}
		else
		{
			exp.gameObject.SetActive(false);
			expIcon.gameObject.SetActive(false);
			cost.gameObject.SetActive(false);
			costIcon.gameObject.SetActive(false);
		}
		title.text = data.title;
		btnSelect.SetBtnCallback (data.idx, data.delSelect);

		//Adjust the position of exp label for it is not align to icon.
		Adjuster.repositionNow = true;
		Adjuster1.repositionNow = true;
	}

	public override void Reset ()
	{
		btnSelect.Reset ();
	}
}

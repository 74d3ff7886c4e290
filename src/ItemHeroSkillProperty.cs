/*
 * Shows one skill property as a title and a value. The value is built from NGUI inline colour
 * tags, picking one of two colours by sign. A positive base value with a positive bonus of 15
 * yields "[62ae37]120[-][62ae37]+15[-]".
 */
using UnityEngine;

[AddComponentMenu("UI/Items/ItemHeroSkillProperty")]
class ItemHeroSkillProperty : ItemBase
{
	public UILabel title = null;
	public UILabel value = null;
	
	public void FillData(ItemHeroSkillPropertyData data)
	{
		title.text = data.title;
		value.text = data.value;
		value.color = (data.bPositive ? ItemDataBase.greenColor : Color.red); 
		// The colour-tagged text built here replaces the plain value text set just above.
		string content = string.Empty;
		if(data.bPositive)
		{
			content += "[62ae37]" +  data.value + "[-]";
		}
		else
		{
			content += "[ff2325]" +  data.value + "[-]";
		}
		if(!string.IsNullOrEmpty(data.addedValue))
		{
			if(data.bAddedPositive)
			{
				content += "[62ae37]+" + data.addedValue + "[-]";
			}
			else
			{
				// A negative bonus gets no "+", relying on the sign already in addedValue.
				content += "[ff2325]" + data.addedValue + "[-]";
			}
		}
		value.text = content;
	}
}

/*
 * Sets an image item's sprite name and, when a title label is assigned, its text.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

[AddComponentMenu("UI/Items/ItemImage")]
class ItemImage : ItemBase
{
	public UILabel title = null;
	public UISprite sprite = null;

	public void FillData(string text, string iconName)
	{
		if(title)
		{
			title.text = text;
		}
		sprite.spriteName = iconName;
	}
}

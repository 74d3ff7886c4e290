/*
 * Sets a numeric badge's text and visibility. Numbers above 999 show "999+", so 1500 displays as
 * "999+". A claim mark replaces the text with "!". Visibility still depends on number being above
 * zero unless showZero is set.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

public class ItemInfoCount : MonoBehaviour
{
	public UILabel LabelCount = null;
	
	public void SetInfo(int number,bool useClaimMark = false,bool showZero = false)
	{
		if(useClaimMark)
		{
			LabelCount.text = "!";
		}
		else
		{
			LabelCount.text = (number > 999 ? "999+" : number.ToString());
		}
		if(showZero)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(number > 0);
		}	
	}
}

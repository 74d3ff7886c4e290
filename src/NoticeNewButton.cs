/*
 * Shows or hides a New indicator by activating its object.
 */
using UnityEngine;

public class NoticeNewButton : MonoBehaviour
{
	public Transform 	NoticeIndicator = null;
	
	public void SetNewVisible(bool flag)
	{
		NoticeIndicator.gameObject.SetActive(flag);
	}
}

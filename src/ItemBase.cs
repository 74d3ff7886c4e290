/*
 * Base for UI item components. It keeps an active flag next to the GameObject's own active state
 * and offers virtual hooks (Init, Reset, SetBtnEnable) for subclasses. Awake runs Init. Active and
 * DeActive set the flag and call NGUITools only when activeSelf differs. ToggleActive chooses by
 * the flag, not by activeSelf.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("UI/Items/ItemBase")]
public class ItemBase : MonoBehaviour
{
	public ItemBase EventItemBack;
    public EventMenuItem EventMenuItem;
	bool _isActive = true;

	public const string DisabledItemBackground = "BtnItemBg_Disable";
	public const string NormalItemBackground = "BtnItemBg_Grey";
	public const string DisabledItemBar = "BtnItemBarGray";
	public const string NormalItemBar = "BtnItemBarGreen";

	public List<ItemBase> ItemList = new List<ItemBase>();

	void Awake()
	{
		Init();
	}

	void OnDestroy()
	{
		// Coroutines started by subclasses end with the object.
		StopAllCoroutines();
	}

	public bool IsActive()
	{
		return _isActive;
	}

	protected virtual void Init()
	{
		_isActive = true;
	}

	public virtual void Active()
	{
		_isActive = true;
		if (!gameObject.activeSelf)
		{
			NGUITools.SetActive(gameObject, true);
		}
	}

	public virtual void DeActive()
	{
		_isActive = false;
		if ( gameObject.activeSelf)
		{
			NGUITools.SetActive(gameObject, false);
		}
	}

	public virtual void ToggleActive()
	{
		if(_isActive)
		{ 
			DeActive();
		}
		else 
		{ 
			Active();
		}
	}

	public virtual void Reset()
	{

	}

	public virtual void SetBtnEnable(bool bEnable)
	{ 
	}
}

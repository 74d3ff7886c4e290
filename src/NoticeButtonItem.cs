/*
 * Selectable notice button. Selected swaps which of two background sprites is active, and OnEnable
 * fills in missing sprite and label references from the children. A click is forwarded to a
 * delegate with its stored index only while the attached collider is enabled. The New marker is
 * hidden by setting alpha to zero, not by deactivating its objects.
 */
using UnityEngine;

public class NoticeButtonItem : ItemBase
{
	public int							idx						= 0;
	public UISprite						SpriteSelected			= null;
	public UISprite						SpriteUnselected		= null;
	public UILabel						Label					= null;
	public UISprite						HotIcon					= null;
	public UILabel						NewLabel				= null;
	public UISprite						NewIcon					= null;
	
	private					BoxCollider	_collider				= null;
	private ItemButton.OnButtonIdxPressedDelegate _delegateBtnPressed;
	
	private bool _selected = false;
	
	public void SetNewVisible(bool flag)
	{
		if(flag)
		{
			NewLabel.color = new Color(1, 1, 1, 1);
			NewIcon.color = new Color(1, 1, 1, 1);
		}
		else
		{
			NewLabel.color = new Color(1, 1, 1, 0);
			NewIcon.color = new Color(1, 1, 1, 0);
		}
	}
	
	public UISprite GetBackground()
	{
		return Selected ? SpriteSelected : SpriteUnselected;
	}
	
	public override void Active ()
	{
		base.Active ();
		if(SpriteSelected != null)
			SpriteSelected.gameObject.active = _selected;
		if(SpriteUnselected != null)
			SpriteUnselected.gameObject.active = !_selected;
	}
	public bool Selected
	{
		get { return _selected; }
	    set
		{
			// Active runs first and shows the sprites for the old state; the lines after it then
			// apply the new value.
			Active();
			_selected = value;
			if(SpriteSelected != null)
				SpriteSelected.gameObject.active = _selected;
			if(SpriteUnselected != null)
				SpriteUnselected.gameObject.active = !_selected;
		}
	}
	
	void OnEnable()
	{
		if(SpriteSelected == null || SpriteUnselected == null)
		{
			// Children named background_select and background_unselect fill the selected and
			// unselected sprites; any other child sprite is ignored.
			UISprite[] sprites = transform.GetComponentsInChildren<UISprite>();
			foreach(var each in sprites)
			{
				if(each.name == "background_select")
					SpriteSelected = each;
				else if(each.name == "background_unselect")
					SpriteUnselected = each;
			}
		}
		
		if(Label == null)
		{
			Label = transform.GetComponentInChildren<UILabel>();
		}
	}
	
	void EnsureCollider()
	{	
		_collider = NGUITools.AddWidgetCollider(gameObject);
	}
	
	public void SetLabelText(string text)
	{
		if(Label != null && Label != null)
		{
			Label.text = text;
		}
	}
	
	public void SetLabelColor(Color color)
	{
		if(Label != null && Label != null)
		{
			Label.color = color;
		}
	}
	
	
	public Vector2 GetButtonSize()
	{
		// The size is read from the collider that NGUITools.AddWidgetCollider returns on each
		// call, so it tracks the widget's current bounds.
		EnsureCollider();
		return new Vector2(_collider.size.x, _collider.size.y);
	}
	
	public bool IsEnabled 
	{
		get 
		{
			Collider col = collider;
			// Without a collider the button counts as disabled, and the setter then does nothing.
			return (col && col.enabled);
		}
		set 
		{
			Collider col = collider;
			if (!col) return;
			
			if (col.enabled != value)
			{
				col.enabled = value;
			}
		}
	}
	
	public void SetBtnCallback(int iIdx, ItemButton.OnButtonIdxPressedDelegate iDelegate)
	{
		idx = iIdx;
		_delegateBtnPressed = iDelegate;
	}
	
	void OnClick()
	{
		if (!IsEnabled)
		{
			DebugLog.LogWarningFilter(DebugFilter.ui, "Clicked on button NOT set click enabled!", null);
			return;
		}
		
		if(_delegateBtnPressed != null)
			_delegateBtnPressed(idx);
	}
}

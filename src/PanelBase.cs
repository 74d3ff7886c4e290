/*
 * Declares an empty panel component that derives from ItemBase and adds nothing.
 */
using UnityEngine;

[AddComponentMenu("UI/Panels/PanelBase")]
public class PanelBase : ItemBase
{
	public PanelBase()
	{
	}
}

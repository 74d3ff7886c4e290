/*
 * Holds references to a notice term's label and icon sprite.
 */
using UnityEngine;

public class NoticeTermItem : MonoBehaviour
{
	public UILabel	TermLabel	= null;
	public UISprite Icon		= null;
}

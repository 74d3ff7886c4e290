/*
 * Fills a notice's title and body labels, with null shown as empty text. It then asks the parent
 * table to reposition and sets the drag panel's drag amount to (0.5, 0).
 */
using UnityEngine;

public class NoticeContentItem : MonoBehaviour
{
	public UILabel	TitleLabel		= null;
	public UILabel 	ContentLabel	= null;
	
	public void FillData(string title, string content)
	{
		TitleLabel.text = title ?? string.Empty;
		ContentLabel.text = content ?? string.Empty;
		UITable table = ContentLabel.transform.parent.GetComponent<UITable>();
		if(table != null)
		{
			table.repositionNow = true;
		}
		NGUITools.AddWidgetCollider(table.gameObject);
		table.GetComponent<UIDragPanelContents>().draggablePanel.SetDragAmount(0.5f, 0, false);
	}
	
	public void ClearData()
	{
		TitleLabel.text = string.Empty;
		ContentLabel.text = string.Empty;
	}
}

/*
 * Shows a closable title-and-text popup, opened without switching views and closed by the delayed
 * hide.
 */
using UnityEngine;

[AddComponentMenu("UI/Views/ViewAutoPopNotice")]
internal class ViewAutoPopNotice : ViewBase
{
    public UILabel Title;
    public UILabel Content;
    public UITable Table;
    public UIPanel panel;
    public override float ZPos
    {
        get { return -100.0f; }
    }
    protected override void Init()
    {
        base.Init();
        btnClose.SetBtnCallback(0, CloseView);
    }

    public void OpenView(string title, string content)
    {
        ActiveAnim(false);
        Title.text = title;
        Content.text = content;

        // A collider is fitted to the content label, then the table re-lays its rows.
        NGUITools.AddWidgetCollider(Content.gameObject);
        Table.repositionNow = true;
    }

    protected override void CloseView(int idx)
    {
        DeActiveAnim();
    }
}

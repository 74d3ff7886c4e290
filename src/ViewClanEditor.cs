/*
 * Clan editing view whose panel is filled on refresh, drawn at a fixed z of -70. EditReturn does a
 * base refresh and then RefreshEdit instead of Refresh, and every return goes to ViewClanDetails.
 */
using Message;
using UnityEngine;

/// <summary>
/// 联盟编辑界面
/// </summary>
[AddComponentMenu("UI/Views/ViewClanEditor")]
internal class ViewClanEditor : ViewBase
{
	public PanelClanEditor panelClanEditor;

	protected override void Init()
	{
		base.Init();
	}

	/// <summary>
	/// Open the view.添加动画
	/// </summary>
	public void OpenView()
	{
		ActiveAnim();
	}
	
	public override float ZPos
	{
	    get { return -70f; }
	}

    /// <summary>
    /// 编辑页面返回按钮，需要保存编辑后的数据
    /// </summary>
    public void EditReturn()
    {
        // Calls ViewBase's RefreshView directly, so the override's panelClanEditor.Refresh is
        // skipped.
        base.RefreshView();
        panelClanEditor.RefreshEdit();
        btnReturn.SetBtnCallback(0, ReturnView);
    }

    public override void RefreshView()
	{
		base.RefreshView();
		panelClanEditor.Refresh();
		btnReturn.SetBtnCallback(0, ReturnView);
	}

    protected override void ReturnView(int idx)
    {
        UIManager.Instance.GotoView(typeof(ViewClanDetails), false);
    }
}

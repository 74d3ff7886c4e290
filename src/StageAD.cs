/*
 * Shows a notice text from a NoticeADRecord and opens the notice view when its button is clicked;
 * the button accepts clicks only while EventManage reports no running event.
 */
using UnityEngine;

public class StageAD : MonoBehaviour
{
    public UILabel Label;
    public ItemButton NoticeButton;

    private void Start()
    {
        NoticeButton.SetBtnCallback(0,OnNotice);
        NoticeButton.SetClickEnable(!EventManage.Instance.GetEventRun);
    }

    void OnNotice(int idx)
    {
        var view = UIManager.Instance.GetViewByType(typeof(ViewNotice)) as ViewNotice;
        view.OpenView(true);
    }

    public void FillData(NoticeADRecord record)
    {
        Label.text = record.Content;
    }
}

/*
 * Shows one advertisement record's title and text in two labels and opens the notice view when its
 * button is clicked. FillData picks the record by type and leaves the labels unchanged when none
 * is found.
 */
using UnityEngine;


public class ADInfomation : MonoBehaviour {
    public UILabel LabelTitle;
    public UILabel LabelContent;
    public ItemButton NoticeButton;

    void Start () {
        NoticeButton.SetBtnCallback(0, OnNotice);
    }

    void OnNotice(int idx)
    {
        ViewNotice viewBase = UIManager.Instance.GetViewByType(typeof(ViewNotice)) as ViewNotice;

        viewBase.OpenView(true);
    }

    public void FillData(NoticeDataManager.NoticeAdTypeDefine type)
    {
        NoticeADRecord data = NoticeDataManager.Instance.GetADRecordByType(type);
        if (data != null)
        {
            LabelTitle.text = data.Title;
            LabelContent.text = data.Content;
        }
    }

    
}

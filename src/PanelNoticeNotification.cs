/*
 * Drives the notification tab: it rebuilds one button per notification record, names each with its
 * zero-based index, and shows the selected record's long title and content. With no records the
 * content item is hidden and a no-content label shown. Selecting a record marks it read, queues
 * its id in NotificationReadedRecordIds and refreshes the notice button. OpenView resets the shown
 * index and rebuilds through FillDatas.
 */
using UnityEngine;
class PanelNoticeNotification : ItemBase
{
    //button panel
    public UIGrid ButtonGridPanel;

    //content panel
    public NoticeContentItem NoticeContentItem;

    public UILabel NoContentLabel;

    private int _currentItemNumber = 0;
    private int _itemIndex = 100;
    private int _currentIdx = -1;

    public void OpenView(int num = 0)
    {
        // -1 keeps the previous selection; any other number becomes the record to open.
        if (num != -1) //force open
        {
            this._currentItemNumber = num;
        }

        // Clearing the shown index makes the following OnButtonClick refill even for the same
        // record.
        this._currentIdx = -1; //clear now index
        this._itemIndex = 100;
        this.ButtonGridPanel.repositionNow = true;

        this.FillDatas();
    }

    public void FillDatas()
    {
        //remove all button item
        this.RemoveButtonItems();

        //clear content item
        this.NoticeContentItem.ClearData();

        bool hasData = NoticeDataManager.Instance.GetNotificationRecordList().Count > 0;
        this.NoticeContentItem.gameObject.SetActive(hasData);
        this.NoContentLabel.gameObject.SetActive(!hasData);

        //fill data
        if (hasData)
        {
            for (int i = 0; i < NoticeDataManager.Instance.GetNotificationRecordList().Count; ++i)
            {
                NoticeButtonItem item = this.GetComponentWithItem(i);
                item.Label.text = NoticeDataManager.Instance.GetNotificationRecordList()[i].ShortTitle;
                item.HotIcon.gameObject.SetActive(false);
                item.SetNewVisible(!NoticeDataManager.Instance.GetNotificationRecordList()[i].Read);
                item.SetBtnCallback(i, OnButtonClick);
            }

            //set drag
            this.ButtonGridPanel.GetComponent<UIDraggablePanel>().SetDragAmount(0.5f, 0f, false);

            //goto init content
            if (_currentItemNumber < NoticeDataManager.Instance.GetNotificationRecordList().Count)
                this.OnButtonClick(_currentItemNumber);
            else
            {
                this._currentItemNumber = 0;
                this.OnButtonClick(_currentItemNumber);
            }
        }
        else
            _currentItemNumber = 0;
    }

    void OnButtonClick(int idx)
    {
        // Stored before the early return so that a rebuild reopens this record.
        this._currentItemNumber = idx;
        if (this._currentIdx == idx) //not need goto fill content
            return;

        this._currentIdx = idx;
        //goto judge which button
        foreach (Transform item in this.ButtonGridPanel.transform)
        {
            int pidx = int.Parse(item.gameObject.name);
            item.gameObject.GetComponent<NoticeButtonItem>().Selected = (pidx == idx);
            if (pidx == idx)
            {
                item.gameObject.GetComponent<NoticeButtonItem>().SetNewVisible(false);
            }
        }

        //goto fill content
        this.NoticeContentItem.ClearData();
        // Guards the list lookup, so an index past the end only clears the content.
        if (NoticeDataManager.Instance.GetNotificationRecordList().Count > idx)
        {
            //set current notification read
            if (!NoticeDataManager.Instance.GetNotificationRecordList()[idx].Read)
            {
                NoticeDataManager.Instance.GetNotificationRecordList()[idx].Read = true;
                NoticeDataManager.Instance.NotificationReadedRecordIds.Add(NoticeDataManager.Instance.GetNotificationRecordList()[idx].Id);
                NoticeDataManager.Instance.RefreshNoticeButton(true);
            }

            this.NoticeContentItem.FillData(NoticeDataManager.Instance.GetNotificationRecordList()[idx].LongTitle,
                NoticeDataManager.Instance.GetNotificationRecordList()[idx].Content);
        }
    }

    /// <summary>
    /// Same prefab and naming scheme as the activity tab: the object name is the record index that
    /// OnButtonClick parses back.
    /// </summary>
    NoticeButtonItem GetComponentWithItem(int idx)
    {
        GameObject go = Instantiate(Resources.Load("ui/Notice/NoticeButtonItem")) as GameObject;
        go.name = idx.ToString(string.Empty);
        go.transform.parent = this.ButtonGridPanel.transform;
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        go.transform.localPosition = new Vector3(0, 0, -2);
        NoticeButtonItem item = go.GetComponent<NoticeButtonItem>();
        return item;
    }

    void RemoveButtonItems()
    {
        // Detaches before destroying so that childCount drops at once; the outer loop repeats
        // until the grid is empty.
        while (this.ButtonGridPanel.transform.childCount > 0)
        {
            foreach (Transform item in this.ButtonGridPanel.transform)
            {
                item.parent = null;
                GameObject.Destroy(item.gameObject);
            }
        }
    }
}

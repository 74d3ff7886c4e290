/*
 * Shows one quest row with a title, "done/total" progress text and slider, an optional claim
 * button, a goto button, and a countdown to EndTimeInSec that Update rewrites every frame. Clicks
 * go through OnClamClicked and OnGotoClicked, which read the stored data so the callbacks receive
 * the QuestId rather than a button index. Once every step is done, the goto button shows only its
 * frame and takes no clicks, and the claim button turns orange.
 */
using UnityEngine;
using System;

class ItemQuestItemData : ItemDataBase
{
    public delegate void OnQuestBtnClickDelegate(long QuestId);

    public long EndTimeInSec;
    public string BtnClamText;
    public int FinishedStep;
    public int TotalStep;
    public long QuestId;
    public string Title;

    public OnQuestBtnClickDelegate BtnClamClickCallback;
    public OnQuestBtnClickDelegate BtnGotoClickCallback;

    /// <summary>
    /// Also true when FinishedStep exceeds TotalStep, and when both are 0.
    /// </summary>
    public bool IsAllFinished { get { return FinishedStep >= TotalStep; } }
}

[AddComponentMenu("UI/Items/ItemQuestItem")]
class ItemQuestItem : ItemBase
{
    public UILabel Title;
    public UILabel Progress;
    public ItemButton BtnGoto;
    public ItemButton BtnClam;
    public UISlider FinishSlider;
    public UILabel Timeleft;

    private ItemQuestItemData _data;

    public void FillData(ItemQuestItemData data)
    {
        _data = data;
        Title.text = data.Title;
        Progress.text = data.FinishedStep + "/" + data.TotalStep;
        // The index 0 is ignored, because the handlers read _data at click time; refilling the row
        // therefore redirects later clicks to the new quest.
        BtnClam.SetBtnCallback(0, OnClamClicked);
        BtnGoto.SetBtnCallback(0, OnGotoClicked);
        BtnGoto.disableColor = data.IsAllFinished ? Color.white : Color.gray;
        // Uses float division, so 3 of 4 steps gives 0.75.
        FinishSlider.sliderValue = (float)data.FinishedStep / data.TotalStep;

        // The claim button exists only when a claim callback is set, and its label comes from
        // BtnClamText.
        if (data.BtnClamClickCallback != null)
        {
            BtnClam.gameObject.SetActive(true);
            BtnClam.SetLabelText(data.BtnClamText);
        }
        else
        {
            BtnClam.gameObject.SetActive(false);
        }

        if (data.IsAllFinished)
        {
            BtnGoto.background.gameObject.SetActive(false);
            BtnGoto.frame.gameObject.SetActive(true);
            BtnGoto.label.gameObject.SetActive(false);
            BtnGoto.SetClickEnable(false);
            BtnClam.background.spriteName = "BtnOrange";
        }
        else
        {
            BtnGoto.background.gameObject.SetActive(true);
            BtnGoto.frame.gameObject.SetActive(false);
            BtnGoto.label.gameObject.SetActive(true);
            BtnGoto.SetClickEnable(true);
            BtnClam.background.spriteName = "BtnBlue";
        }

        // Goto visibility depends only on whether its callback is set, and it is applied after the
        // finished or unfinished look above.
        BtnGoto.gameObject.SetActive(!(data.BtnGotoClickCallback == null));
        
        // EndTimeInSec is compared with the current time in seconds, so it is an absolute end
        // time. A value of 0 or less hides the countdown's parent.
        if (data.EndTimeInSec > 0)
        {
            Timeleft.transform.parent.gameObject.SetActive(true);
            Timeleft.text = TimerManager.GetTimeLeftBySecond(data.EndTimeInSec - TimerManager.GetMillisecondFromNow() / 1000, 2);
        }
        else
        {
            Timeleft.transform.parent.gameObject.SetActive(false);
        }
    }

    private void OnClamClicked(int idx)
    {
        if (_data != null && _data.BtnClamClickCallback != null)
        {
            _data.BtnClamClickCallback(_data.QuestId);
        }
    }

    private void OnGotoClicked(int idx)
    {
        if (_data != null && _data.BtnGotoClickCallback != null)
        {
            _data.BtnGotoClickCallback(_data.QuestId);
        }
    }

    void Update()
    {
        // Refreshes only while the countdown's parent is active, which FillData decides.
        if (_data != null && _data.EndTimeInSec > 0 && Timeleft.transform.parent.gameObject.activeSelf)
        {
            Timeleft.text = TimerManager.GetTimeLeftBySecond(_data.EndTimeInSec - TimerManager.GetMillisecondFromNow() / 1000, 2);
        }
    }

    public long GetQuestID()
    {
        if (_data != null)
        {
            return _data.QuestId;
        }
        // -1 means FillData has not run yet.
        return -1;
    }
}

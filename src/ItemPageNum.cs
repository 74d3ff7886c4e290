/*
 * Page navigation widget: four buttons report first, previous, next or last page to one registered
 * callback, and a label shows the current and maximum page. It never changes pages itself; the
 * owner works out the target page, queries data and later calls SetPage, which redraws the label
 * and re-shows the widget after Hide.
 */
using UnityEngine;

public class ItemPageNum : ItemBase
{
    public UILabel LabelCurPage;

    public ItemButton ButtonPageUp;
    public ItemButton ButtonPageDown;
    public ItemButton ButtonPageFirst;
    public ItemButton ButtonPageLast;

    /// <summary>
    /// Receives the pressed button's event and the page number that was shown at the moment of the
    /// press.
    /// </summary>
    public delegate void OnPageChange(PageChangeEvent type, int curPage);
    public enum PageChangeEvent
    {
        PageUp,
        PageDown,
        PageFirst,
        PageLast
    }

    public int MaxPageNum;
    public int CurPageNum;

    private OnPageChange _pageChangeCallback;

    protected override void Init()
    {
        base.Init();

        // Each button's index is its enum value, so OnButtonClicked can cast the index straight
        // back to PageChangeEvent.
        ButtonPageUp.SetBtnCallback((int)PageChangeEvent.PageUp, OnButtonClicked);
        ButtonPageDown.SetBtnCallback((int)PageChangeEvent.PageDown, OnButtonClicked);
        ButtonPageFirst.SetBtnCallback((int)PageChangeEvent.PageFirst, OnButtonClicked);
        ButtonPageLast.SetBtnCallback((int)PageChangeEvent.PageLast, OnButtonClicked);
    }

    private void OnButtonClicked(int idx)
    {
        PageChangeEvent type = (PageChangeEvent)idx;
        // With no callback registered, clicks do nothing.
        if (_pageChangeCallback != null)
        {
            _pageChangeCallback(type, CurPageNum);
        }
    }

    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void SetPageChangeCallback(OnPageChange callback)
    {
        _pageChangeCallback = callback;
    }

    public void SetPage(int curPage, int maxPage)
    {
        CurPageNum = curPage;
        MaxPageNum = maxPage;
        UpdateUI();
    }

    private void UpdateUI()
    {
        // show ui
        if (!gameObject.activeSelf)
        {
            NGUITools.SetActive(gameObject, true);
        }

        // For example SetPage(3, 10) shows "3/10".
        LabelCurPage.text = string.Format("{0}/{1}", CurPageNum, MaxPageNum);
    }
}

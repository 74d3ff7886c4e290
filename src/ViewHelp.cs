/*
 * Builds the help screen. FillDatas clears the table, creates one help entry for each option help
 * record with its localized title and text, and flags the table to lay them out again. It also
 * sets the version label, shows the feedback button where the platform allows it, and shows the
 * player id only when the fake store is in use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("UI/Views/ViewHelp")]
internal class ViewHelp : ViewBase {
    public UITable TablePanel;
    public ItemButton ButtonFeedback;
    public UILabel LabelVersion;
    public UILabel LabelPlayerId;

    /// <summary>
    /// Suffix for entry names. It starts at 100 and is pre-incremented, so entries are named
    /// Item101, Item102 and so on, and it keeps growing across refills.
    /// </summary>
    private int _itemIndex = 100;

    public override float ZPos
    {
        get
        {
            return -80f;
        }
    }

    protected override bool EnableShowHideAnimation
    {
        get
        {
            return true;
        }
    }

    public void OpenView()
    {
        ActiveAnim(true, false, false);
        FillDatas();
    }

    public override void RefreshView()
    {
        base.RefreshView();
    }

    public void FillDatas()
    {
        if (LabelVersion != null)
        {
            LabelVersion.text = "v" + ConfigManager.VersionNumber;
        }

        RemoveItems();
        List<HelpItem> list = new List<HelpItem>();

        List<AutoGenerate.Data.OptionHelp> optionList = CharacterDefineData.Instance.Manager.OptionHelpData.OptionHelpList;
        foreach (var option in optionList)
        {
            var item = GetComponentWithItem();
            item.FillData(new HelpRecord(LeLocalization.Dynamic.Get(option.title),
                LeLocalization.Dynamic.Get(option.description)));
        }

        TablePanel.repositionNow = true;

        if (ButtonFeedback != null)
        {
            ButtonFeedback.gameObject.SetActive(PlatformManager.Instance.GetCurrentPlatform().ShowFeedback());
            ButtonFeedback.SetBtnCallback(0, OnEnterFeedback);
        }

        if (LabelPlayerId != null)
        {
            LabelPlayerId.text = ConfigManager.UseFakeStore ? MapDataCollection.PlayerId.ToString() : string.Empty;
        }
    }

    private void OnEnterFeedback(int idx)
    {
        PlatformManager.Instance.GetCurrentPlatform().EnterFeedback();
    }

    private IEnumerator Yield()
    {
        yield return new WaitForSeconds(0.1f);
        TablePanel.Reposition();
    }

    private HelpItem GetComponentWithItem()
    {
        // Each entry is a fresh instance of the prefab loaded from Resources by path, placed under
        // the table at unit scale and z -2.
        GameObject item = Instantiate(Resources.Load("ui/option/HelpItem")) as GameObject;
        item.name = "Item" + (++_itemIndex);
        item.transform.parent = TablePanel.transform;
        item.transform.localScale = new Vector3(1, 1, 1);
        item.transform.localPosition = new Vector3(0, 0, -2);

        var view = item.GetComponent<HelpItem>();
        return view;
    }

    /// <summary>
    /// Detaching a child lowers childCount at once, while Destroy only takes effect later. The
    /// outer loop repeats until no child is left, which covers any children the enumeration passed
    /// over while the list shrank.
    /// </summary>
    private void RemoveItems()
    {
        while (TablePanel.transform.childCount > 0)
        {
            foreach (Transform t in TablePanel.transform)
            {
                t.parent = null;
                Destroy(t.gameObject);
            }
        }
    }
}

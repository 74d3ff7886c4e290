/*
 * Lists activity bonuses as one NoticeRewardItem row each, with a no-content label when the list
 * is empty. Clicking a row checks whether the bag can hold the bonus items. If so, it sends a
 * claim message and opens a rewards view built from the bonus; otherwise it opens the same view
 * listing the items in red with an inventory reason. Rows are named by their index into
 * GetActivityBonusRecordList, and every handler reads the record at that index.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
class PanelNoticeReward : ItemBase
{
    //button panel
    public UIGrid ButtonTablePanel;

    public UILabel NoContentLabel;

    private int _itemIndex = 100;
    private int _currentIdx = -1;

    public void OpenView()
    {
        this._currentIdx = -1; //clear now index
        this._itemIndex = 100;
        this.ButtonTablePanel.repositionNow = true;

        this.FillDatas();
    }

    /// <summary>
    /// Rebuilds rows from the current bonus list; each row's reward button passes its list index to
    /// OnButtonClick.
    /// </summary>
    public void FillDatas()
    {
        //remove all button item
        this.RemoveButtonItems();

        //fill data
        for (int i = 0; i < NoticeDataManager.Instance.GetActivityBonusRecordList().Count; ++i)
        {
            NoticeRewardItem item = this.GetComponentWithItem(i);
            item.TitleLabel.text = NoticeDataManager.Instance.GetActivityBonusRecordList()[i].Title;
            item.RewardButton.SetBtnCallback(i, OnButtonClick);
        }

        if (NoticeDataManager.Instance.GetActivityBonusRecordList().Count > 0)
        {
            this.NoContentLabel.gameObject.SetActive(false);
        }
        else
        {
            this.NoContentLabel.gameObject.SetActive(true);
        }


        //set drag
        this.ButtonTablePanel.GetComponent<UIDraggablePanel>().SetDragAmount(0.5f, 0f, false);
    }

    /// <summary>
    /// Only item rewards can fail this check: a bonus without items, such as crystals or a title
    /// only, is always claimable.
    /// </summary>
    bool CheckRewardCouldClaim(int idx)
    {
        Message.ActivityBonusMacro.BonusLocal bonus = NoticeDataManager.Instance.GetActivityBonusRecordList()[idx].Bonus;
        if (bonus.ItemArray != null && bonus.ItemArray.Length > 0)
        {
            return Level.Instance.PlayerRole.ItemBagManager.IsBagCouldPutInItemList(new List<Message.ItemMacro>(bonus.ItemArray));
        }
        return true;
    }

    /// <summary>
    /// Sends the claim and, in the same call, opens the rewards view from the local bonus data, so
    /// the display does not wait for the server reply. UnLocked stops the loading animation after 3
    /// seconds.
    /// </summary>
    void ClaimActivityRewards(int idx)
    {
        LoadManager.Instance.PlayLoadingAnim();
        StartCoroutine(UnLocked());

        //send message
        Message.CgClaimActivityBonus msg = Message.MessageFactory.NewMessage(Message.MessageType.CG_CLAIM_ACTIVITY_BONUS) as Message.CgClaimActivityBonus;
        msg.Id = NoticeDataManager.Instance.GetActivityBonusRecordList()[idx].Id;
        msg.PlayerId = MapDataCollection.PlayerId;
        NetMessageCenter.Instance.SendMessageImmediately(msg);

        //open reward view
        ViewRewards view = UIManager.Instance.GetViewByType(typeof(ViewRewards)) as ViewRewards;

        List<ItemDataBase> itemDataList = new List<ItemDataBase>();
        string title = Localization.instance.Get("ACHIEVEMENT_INTERFACE_CLAIM");
        string topDesc = NoticeDataManager.Instance.GetActivityBonusRecordList()[idx].Description;
        string content = string.Empty;
        Message.ActivityBonusMacro.BonusLocal bonus = NoticeDataManager.Instance.GetActivityBonusRecordList()[idx].Bonus;
        // Crystals appear as a count with the Crystal icon, and a title appears as its name with
        // the Exp icon.
        if (bonus.Crystal > 0)
        {
            ItemQuestRewardData itemData = new ItemQuestRewardData
            {
                Count = NoticeDataManager.Instance.GetActivityBonusRecordList()[idx].Bonus.Crystal.ToString(string.Empty),
                Icon = "Crystal"
            };
            itemDataList.Add(itemData);
        }
        if (bonus.Title > 0)
        {
            ItemQuestRewardData itemData = new ItemQuestRewardData
            {
                Count = TitleManager.GetTitleNameByTitleId(NoticeDataManager.Instance.GetActivityBonusRecordList()[idx].Bonus.Title),
                Icon = "Exp"
            };
            itemDataList.Add(itemData);
        }
        if (bonus.ItemArray != null && bonus.ItemArray.Length > 0)
        {
            foreach (Message.ItemMacro itemMacro in bonus.ItemArray)
            {
                // Items with a zero or negative id or count are left out of the shown list.
                if (itemMacro.ItemId > 0 && itemMacro.Count > 0)
                {
                    AutoGenerate.Data.ItemProperty item = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(itemMacro.ItemId);
                    ItemQuestRewardData itemData = new ItemQuestRewardData();
                    itemData.Count = Localization.instance.Get(item.ItemName) + " x" + itemMacro.Count;
                    // Building items use the View atlas, runes the Rune atlas, and all others the
                    // Item atlas.
                    if (item.RelevanceType == AutoGenerate.Type.ItemRelevaceType.Build_Building)
                    {
                        itemData.atlasType = ConfigManager.ItemAtlasType.View;
                    }
                    else if (item.RelevanceType == AutoGenerate.Type.ItemRelevaceType.Rune)
                    {
                        itemData.atlasType = ConfigManager.ItemAtlasType.Rune;
                    }
                    else
                    {
                        itemData.atlasType = ConfigManager.ItemAtlasType.Item;
                    }
                    itemData.Icon = item.Icon;

                    itemDataList.Add(itemData);
                }
            }
        }

        // The trailing true is passed only after a claim; the refusal view calls OpenView without
        // it.
        view.OpenView(title, topDesc, itemDataList, true);
    }


    /// <summary>
    /// Builds the same reward list as a claim, but keeps every item without the id and count filter
    /// and marks each count red. It then opens the view with a cannot-claim title.
    /// </summary>
    void OpenAcitivityRewardsCannotClaimReason(Message.ActivityBonusMacro.BonusLocal bonus)
    {
        ViewRewards rewardView = UIManager.Instance.GetViewByType(typeof(ViewRewards)) as ViewRewards;
        List<ItemDataBase> itemDataList = new List<ItemDataBase>();
        if (bonus.Crystal > 0)
        {
            ItemQuestRewardData itemData = new ItemQuestRewardData
            {
                Count = bonus.Crystal.ToString(string.Empty),
                Icon = "Crystal"
            };
            itemDataList.Add(itemData);
        }
        if (bonus.Title > 0)
        {
            ItemQuestRewardData itemData = new ItemQuestRewardData
            {
                Count = TitleManager.GetTitleNameByTitleId(bonus.Title),
                Icon = "Exp"
            };
            itemDataList.Add(itemData);
        }
        if (bonus.ItemArray != null && bonus.ItemArray.Length > 0)
        {
            foreach (Message.ItemMacro itemMacro in bonus.ItemArray)
            {
                AutoGenerate.Data.ItemProperty item = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(itemMacro.ItemId);
                ItemQuestRewardData itemData = new ItemQuestRewardData();
                itemData.Count = Localization.instance.Get(item.ItemName) + " x" + itemMacro.Count;
                itemData.Icon = item.Icon;
                if (item.RelevanceType == AutoGenerate.Type.ItemRelevaceType.Build_Building)
                {
                    itemData.atlasType = ConfigManager.ItemAtlasType.View;
                }
                else if (item.RelevanceType == AutoGenerate.Type.ItemRelevaceType.Rune)
                {
                    itemData.atlasType = ConfigManager.ItemAtlasType.Rune;
                }
                else
                {
                    itemData.atlasType = ConfigManager.ItemAtlasType.Item;
                }
                itemData.MakeCountRed();

                itemDataList.Add(itemData);
            }
        }

        // reason starts empty, so the comma branch is skipped and the text becomes just the
        // localized INVENTORY string, which is then formatted into the reason template.
        string reason = string.Empty;
        //cannot rewards reason
        if (!string.IsNullOrEmpty(reason))
            reason += ",";
        reason += Localization.instance.Get("INVENTORY");

        string titleString = Localization.instance.Get("QUEST_CANNOT_CLAM_YET");

        string topDescription = String.Format(Localization.instance.Get("QUEST_CANNOT_CLAM_REASON"), reason);

        rewardView.OpenView(titleString, topDescription, itemDataList);
    }

    /// <summary>
    /// Chooses between claiming and showing why the claim is refused, based on the bag-space check.
    /// </summary>
    void OnButtonClick(int idx)
    {
        if (CheckRewardCouldClaim(idx))
        {
            ClaimActivityRewards(idx);
        }
        else
        {
            OpenAcitivityRewardsCannotClaimReason(NoticeDataManager.Instance.GetActivityBonusRecordList()[idx].Bonus);
        }
    }

    System.Collections.IEnumerator UnLocked()
    {
        yield return new WaitForSeconds(3);
        LoadManager.Instance.StopLoadingAnim();
    }


    /// <summary>
    /// Instantiates one reward row under the table and names it with its list index.
    /// </summary>
    NoticeRewardItem GetComponentWithItem(int idx)
    {
        GameObject go = Instantiate(Resources.Load("ui/Notice/NoticeRewardItem")) as GameObject;
        go.name = idx.ToString(string.Empty);
        go.transform.parent = this.ButtonTablePanel.transform;
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        go.transform.localPosition = new Vector3(0, 0, -2);
        NoticeRewardItem item = go.GetComponent<NoticeRewardItem>();
        return item;
    }

    void RemoveButtonItems()
    {
        // Detaches each row before the deferred Destroy so that childCount falls at once; the
        // outer loop repeats until nothing is left.
        while (this.ButtonTablePanel.transform.childCount > 0)
        {
            foreach (Transform item in this.ButtonTablePanel.transform)
            {
                item.parent = null;
                GameObject.Destroy(item.gameObject);
            }
        }
    }
}

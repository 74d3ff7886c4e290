/*
 * Drives the troop-training sub-panel for one barracks. RefreshView stores the barracks and fills
 * the troop list, then UpdateTrainingStatus redraws the slot list, swaps between the normal tab
 * hint and the camp-full hint, and writes the capacity text and the current slot's progress.
 * UpdateTrainingTime is the lighter per-tick path: it refreshes the progress bar and shows, hides
 * or re-prices the finish-now button, whose callback OnFinishNow spends crystals on the remaining
 * time. All three read the _barracks field that RefreshView sets.
 */
using System.Collections.Generic;
using AutoGenerate.Type;
using UnityEngine;

[AddComponentMenu("UI/Views/SubViewTrainingTroops")]
internal class SubViewTrainingTroops : ItemBase
{
    public UILabel trainingCapacityHint;
    public PanelTroopProduceList troopList;
    public PanelTroopTrainingSlotList trainingSlotList;
    public ItemCostSpeedButton btnFinishNow;
    public UILabel tabHint;
    public UISprite hintBar;
    public UISprite arrow;
    public UILabel fullHintTitle;
    public UILabel fullHint;

    private BuildingBarracks _barracks;

    /// <summary>
    /// Time and cost are recomputed at click time rather than reused from what the button last
    /// showed; TotalLeftTrainingTime is in milliseconds, so 90000 becomes 90 s before pricing.
    /// </summary>
    private void OnFinishNow(int idx)
    {
        float timeInSeconds = _barracks.TotalLeftTrainingTime() / 1000.0f;
        int num = ResourceManager.NeedCostCrystal2Speed(timeInSeconds);
        _barracks.SpeedTraining(timeInSeconds, num);
    }

    public override void DeActive()
    {
        UnityEngine.Debug.LogError("close");
        base.DeActive();
    }

    public void RefreshView(BuildingBarracks barracks)
    {
        _barracks = barracks;

        // With null the field is cleared and both lists keep whatever they last showed.
        if (_barracks == null)
        {
            return;
        }
        troopList.RefreshItemsByData(Level.Instance.PlayerRole, _barracks);
        UpdateTrainingStatus();
    }

    public void UpdateTrainingStatus()
    {
        trainingSlotList.RefreshItemsByData(Level.Instance.PlayerRole, _barracks);
        int producingSoldierType = _barracks.ProducingSoldierType;
        // The full hint applies only while something is producing and used camp space has reached
        // the maximum; each branch changes colour and visibility only when the shown state
        // differs, so repeated calls change nothing.
        if (producingSoldierType >= 0 && _barracks.Role.CampManager.GetUsedHouseSpace() >= _barracks.Role.CampManager.GetMaxHouseSpace(-1))
        {
            if (tabHint.gameObject.activeSelf)
            {
                hintBar.color = new Color(255 / 255f, 89 / 255f, 135 / 255f);
                NGUITools.SetActive(tabHint.gameObject, false);
            }
            if (!fullHintTitle.gameObject.activeSelf)
            {
                hintBar.color = new Color(255 / 255f, 89 / 255f, 135 / 255f);
                NGUITools.SetActive(fullHintTitle.gameObject, true);
                NGUITools.SetActive(fullHint.gameObject, true);
            }
        }
        else
        {
            if (!tabHint.gameObject.activeSelf)
            {
                hintBar.color = new Color(0 / 255f, 184 / 255f, 1);
                NGUITools.SetActive(tabHint.gameObject, true);
                NGUITools.SetActive(fullHintTitle.gameObject, false);
                NGUITools.SetActive(fullHint.gameObject, false);
            }
            if (fullHintTitle.gameObject.activeSelf)
            {
                hintBar.color = new Color(0 / 255f, 184 / 255f, 1);
                NGUITools.SetActive(fullHintTitle.gameObject, false);
                NGUITools.SetActive(fullHint.gameObject, false);
            }
        }

        if (producingSoldierType < 0)
        {
            trainingCapacityHint.text = string.Empty;
            return;
        }
        else
        {
            List<BuildingBase> lst = new List<BuildingBase>();
            // Each building returned is cast to BuildingBarracks and its LengthNow is added up,
            // counting the space taken by queued troops across all of them.
            _barracks.Role.GetAllBuildingByType(8, lst, false);
            // Example: 40 space used, two barracks queuing 10 and 5, and a maximum of 60 make the
            // label end in 55/60.
            int iPreHouseSpace = 0;
            if (lst != null)
            {
                foreach (var buildingBase in lst)
                {
                    BuildingBarracks buildingBarracks = (BuildingBarracks)buildingBase;
                    iPreHouseSpace += buildingBarracks.LengthNow;
                }
            }
            //当前已占用兵营数量+正在排队兵营的容量
            trainingCapacityHint.text = Localization.instance.Get("BARRACKS_TRAIN_CAPACITY") + (_barracks.Role.CampManager.GetUsedHouseSpace() + iPreHouseSpace) + "/" + _barracks.Role.CampManager.GetMaxHouseSpace(-1);

            int leftTime = _barracks.LeftTimeInSeconds();
            int totalTime = _barracks.TrainingTime(producingSoldierType);
            // The progress bar is filled only when the slot list has a current slot; the total is
            // the training time of the producing type.
            if (trainingSlotList.curTrainingSlot != null)
            {
                trainingSlotList.curTrainingSlot.curTrainProgress.FillData("", null, totalTime, leftTime, ItemProgressBar.ProgressType.Time, ItemProgressBar.TextSuffixFormat.Current, false);
            }
        }

        // This is reached only while producing, because the empty branch above returns early; it
        // asks the button's anchor adjuster to reposition.
        ItemPosAnchorAdjuster itemPosAnchorAdjuster = btnFinishNow.GetComponentInChildren<ItemPosAnchorAdjuster>();
        if (itemPosAnchorAdjuster != null)
        {
            itemPosAnchorAdjuster.repositionNow = true;
        }
    }

    public void UpdateTrainingTime()
    {
        if (_barracks.ProducingSoldierType > 0)
        {
            int leftTime = _barracks.LeftTimeInSeconds();
            int totalTime = _barracks.TrainingTime(_barracks.ProducingSoldierType);
            if (trainingSlotList.curTrainingSlot != null)
            {
                trainingSlotList.curTrainingSlot.curTrainProgress.FillData("", null, totalTime, leftTime, ItemProgressBar.ProgressType.Time, ItemProgressBar.TextSuffixFormat.Current, false);
            }
        }

        // IsProducing, not the soldier type check above, decides whether the finish-now button and
        // arrow are shown.
        if (_barracks.IsProducing)
        {
            if (!btnFinishNow.gameObject.activeSelf)
            {
                btnFinishNow.Active();
            }

            if (arrow)
            {
                arrow.gameObject.SetActive(true);
            }

            //update cost
            float timeInSeconds = _barracks.TotalLeftTrainingTime() / 1000.0f;
            // The price is recomputed on every call, so it follows the shrinking remaining time;
            // OnFinishNow is handed in as the click callback.
            int num = ResourceManager.NeedCostCrystal2Speed(timeInSeconds);
            btnFinishNow.FillData(timeInSeconds, num, OnFinishNow);
        }
        else
        {
            if (arrow)
            {
                arrow.gameObject.SetActive(false);
            }

            if (btnFinishNow.gameObject.activeSelf)
            {
                btnFinishNow.DeActive();
            }
        }
    }
}

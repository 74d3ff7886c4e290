using UnityEngine;

/// <summary>
/// "Finish now": the time left and the crystals it costs to skip it.
/// </summary>
[AddComponentMenu("UI/Items/ItemCostSpeedButton")]
class ItemCostSpeedButton : ItemBase
{
    public UILabel time;
    public UILabel cost;
    public ItemButton btn;

    public void FillData(float timeInSeconds, int costCrystal, ItemButton.OnButtonIdxPressedDelegate delFinishNow)
    {
        time.text = TimerManager.SecondFormatToString((long)Mathf.Ceil(timeInSeconds), 2, false);
        cost.text = costCrystal.ToString();
        btn.SetBtnCallback(costCrystal, delFinishNow);
    }
}

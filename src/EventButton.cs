using AutoGenerate.Type;
using UnityEngine;

/// <summary>
/// Marks a button that the tutorial and the quests can point at by its TipButtonType;
/// EventButtonManage finds it among the scene's EventButtons.
/// </summary>
[AddComponentMenu("UI/Item/EventButton")]
public class EventButton : MonoBehaviour
{
    public TipButtonType ButtonType;
    public SDK_MOBILE.Library.Menu.MenuIconType MenuIconType = SDK_MOBILE.Library.Menu.MenuIconType.NONE;

    public void RegiestTipEvent(TipButtonType type)
    {
        ButtonType = type;
    }

    // UICamera sends the click to every component of the button: a tutorial step may wait for it.
    void OnClick()
    {
        EventManage.Instance.OnTipButtonClick(ButtonType);
    }
}

using System.Collections.Generic;
using AutoGenerate.Type;

/// <summary>
/// Finds the buttons the tutorial and the quests point at: each carries an EventButton naming
/// its TipButtonType. Found buttons are kept until ClearList (the scene's views go).
/// </summary>
public class EventButtonManage
{
    private static EventButtonManage _instance;

    public static EventButtonManage Instance
    {
        get { return _instance ?? (_instance = new EventButtonManage()); }
    }

    private readonly List<EventButton> _buttons = new List<EventButton>();

    private EventButtonManage() { }

    public void ClearList()
    {
        _buttons.Clear();
    }

    /// <summary>
    /// The live button of this type, looked up among the scene's EventButtons when not known yet;
    /// null when there is none.
    /// </summary>
    public EventButton GetEventButton(TipButtonType type)
    {
        _buttons.RemoveAll(button => button == null);
        EventButton found = _buttons.Find(button => button.ButtonType == type);
        if (found != null)
        {
            return found;
        }
        foreach (EventButton button in UnityEngine.Object.FindObjectsOfType(typeof(EventButton)))
        {
            if (!_buttons.Contains(button))
            {
                _buttons.Add(button);
            }
            if (found == null && button.ButtonType == type)
            {
                found = button;
            }
        }
        return found;
    }

    /// <summary>
    /// Lets the button of this type be clicked or not.
    /// </summary>
    public void LuckOtherButton(TipButtonType type, bool enable)
    {
        EventButton button = GetEventButton(type);
        if (button == null)
        {
            return;
        }
        ItemButton itemButton = button.GetComponent<ItemButton>();
        if (itemButton != null)
        {
            itemButton.SetClickEnable(enable);
        }
    }
}

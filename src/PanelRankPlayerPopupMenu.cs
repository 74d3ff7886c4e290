using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu that pops up beside a ranked player's row: visit, view his alliance, invite him. Each
/// entry is an ItemDataBase whose type is the RankPlayerMenu value its callback receives.
/// </summary>
[AddComponentMenu("UI/Panels/PanelRankPlayerPopupMenu")]
class PanelRankPlayerPopupMenu : PanelGrid
{
    /// <summary>
    /// Which list asked for the menu; the player list leaves it at its default.
    /// </summary>
    public enum PopupMenuType
    {
        RankPlayer,
        RankActivity,
    }

    public enum RankPlayerMenu
    {
        VisitCity,
        ViewClan,
        Invite,
    }

    private UIRankMsg.PopupMenu _current;

    public void Popup(UIRankMsg.PopupMenu msg, List<ItemDataBase> menus)
    {
        _current = msg;
        Active();
        if (!float.IsNaN(msg.PositionY))
        {
            Vector3 pos = transform.position;
            pos.y = msg.PositionY;
            transform.position = pos;
        }
        RefreshItemsByData(menus, false);
    }

    /// <summary>
    /// With a menu given, hides only if that row's menu is still the one shown, so a late hide from
    /// the row just left does not close the menu of the row just clicked.
    /// </summary>
    public void Hide(UIRankMsg.PopupMenu data = null)
    {
        if (data != null && _current != null && data.PlayerData != _current.PlayerData)
        {
            return;
        }
        _current = null;
        DeActive();
    }

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            ItemButton btn = _buttons[i] as ItemButton;
            if (btn == null)
            {
                continue;
            }
            btn.SetLabelText(data[i].lableText);
            btn.SetFrameSprite(data[i].spriteName);
            btn.SetBtnCallback(data[i].type, data[i].callback);
        }
    }
}

/*
 * Shows the player's current nickname and lets them submit a new one. The change button calls
 * OnChange, which validates the input, updates the local role's nickname, clears the field and
 * redraws. It then sends the new name to the server. Each refresh also attaches tip handlers to
 * the button and the input.
 */
using System;
using UnityEngine;
using AutoGenerate.Type;

[AddComponentMenu("UI/Panels/PanelChangeName")]
class PanelChangeName : PanelBase
{
    public UILabel currrentName;
    public UIInput newName;
    public ItemButton btnChange;

    #region Methods for PanelChangeName

    public void RefreshItems()
    {
        btnChange.SetBtnCallback(0, OnChange);
        currrentName.text = Level.Instance.PlayerRole.NickName;
        RegiestTipEvent();
    }

    private void OnChange(int idx)
    {
        // An invalid name returns before anything changes, so neither the local nickname nor the
        // server is touched.
        bool check = UtilityEx.CheckInputNameValid(newName.text);

        if (!check)
        {
            return;
        }

        Level.Instance.PlayerRole.NickName = newName.text;
        newName.text = String.Empty;
        // RefreshItems runs before the request is built, so the label already shows the new name.
        // The request reads the name back from the role, not from the input that was just cleared.
        RefreshItems();

        Message.CgChangeNickName req = new Message.CgChangeNickName();
        req.PlayerId = MapDataCollection.PlayerId;
        req.NickName = Level.Instance.PlayerRole.NickName;
        NetMessageCenter.Instance.SendMessageImmediately(req);
    }

    private void RegiestTipEvent()
    {
        EventButton button;
        button = btnChange.GetComponent<EventButton>();
        if (button == null)
        {
            button = btnChange.gameObject.AddComponent<EventButton>();
        }
        button.RegiestTipEvent(TipButtonType.BtnChange);

        //替换name
        button = newName.GetComponent<EventButton>();
        if (button == null)
        {
            button = newName.gameObject.AddComponent<EventButton>();
        }
        button.RegiestTipEvent(TipButtonType.NewNameInput);
    }

    #endregion
}

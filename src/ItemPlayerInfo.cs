using UnityEngine;

/// <summary>
/// A player row (clan members, players to invite): name, level, fame; the button shows when the
/// list gives it something to do (callback, called with the data's type). A list that builds the
/// rows itself may set the button afterwards (SetButton).
/// </summary>
[AddComponentMenu("UI/Items/ItemPlayerInfo")]
class ItemPlayerInfo : ItemBase
{
    public UILabel playerName;
    public UILabel playerLv;
    public UILabel playerFame;
    public ItemButton btn;

    public void FillData(ItemPlayerInfoData data)
    {
        playerName.text = data.playerName;
        playerLv.text = data.playerLv.ToString();
        playerFame.text = data.playerFame.ToString();
        SetButton(data.type, data.callback);
    }

    public void SetButton(int idx, ItemButton.OnButtonIdxPressedDelegate callback)
    {
        NGUITools.SetActive(btn.gameObject, callback != null);
        btn.SetBtnCallback(idx, callback);
    }
}

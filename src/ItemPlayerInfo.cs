using UnityEngine;

/// <summary>
/// A player found by a search: name, level, fame, and the button that invites him to the clan.
/// </summary>
[AddComponentMenu("UI/Items/ItemPlayerInfo")]
class ItemPlayerInfo : ItemBase
{
    public UILabel playerName;
    public UILabel playerLv;
    public UILabel playerFame;
    public ItemButton btnInvite;

    private ItemPlayerInfoData _data;

    public void FillData(ItemPlayerInfoData data)
    {
        _data = data;
        playerName.text = data.playerName;
        playerLv.text = data.playerLv.ToString();
        playerFame.text = data.playerFame.ToString();
        btnInvite.SetBtnCallback(0, OnInvite);
    }

    private void OnInvite(int idx)
    {
        MailBoxManager.Instance.InviteJoinClan(_data.playerUID);
        LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("INVITE_SEND"), Color.white, false, 0.0f);
    }
}

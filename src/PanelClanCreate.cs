using Message;
using UnityEngine;

/// <summary>
/// The clan form: name, description, badge, how to join and the fame it takes. The create page
/// sends a new clan from it.
/// </summary>
[AddComponentMenu("UI/Panels/PanelClanCreate")]
class PanelClanCreate : PanelBase
{
    public UIInput inputName;
    public UIInput inputDescription;
    public UIInput inputFame;
    public UISprite clanIcon;
    public ItemButton btnIconPrev;
    public ItemButton btnIconNext;
    public ItemButton btnJoinType;
    public ItemButton btnSubmit;
    public int iconCount = 10;

    protected byte _iconType = 1;
    protected int _joinCondation = (int)ClanManager.JoinInCondation.free;

    protected override void Init()
    {
        base.Init();
        inputDescription.maxChars = ClanManager.MAX_DESCRIPTION_CHAR;
        btnIconPrev.SetBtnCallback(-1, OnChangeIcon);
        btnIconNext.SetBtnCallback(1, OnChangeIcon);
        btnJoinType.SetBtnCallback(0, OnChangeJoinType);
        btnSubmit.SetBtnCallback(0, OnSubmit);
    }

    /// <summary>
    /// A new empty form.
    /// </summary>
    public virtual void Refresh()
    {
        inputName.text = string.Empty;
        inputDescription.text = string.Empty;
        inputFame.text = "0";
        _iconType = 1;
        _joinCondation = (int)ClanManager.JoinInCondation.free;
        RefreshEdit();
    }

    /// <summary>
    /// Shows the form as it was left.
    /// </summary>
    public virtual void RefreshEdit()
    {
        gameObject.SetActive(true);
        clanIcon.spriteName = ClanManager.GetClanIconNameByType(_iconType);
        btnJoinType.SetLabelText(ClanManager.GetJoinTypeString(_joinCondation));
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void OnChangeIcon(int step)
    {
        // 图标从1开始循环
        _iconType = (byte)((_iconType - 1 + step + iconCount) % iconCount + 1);
        clanIcon.spriteName = ClanManager.GetClanIconNameByType(_iconType);
    }

    private void OnChangeJoinType(int idx)
    {
        _joinCondation = _joinCondation % (int)ClanManager.JoinInCondation.closed + 1;
        btnJoinType.SetLabelText(ClanManager.GetJoinTypeString(_joinCondation));
    }

    protected ClanInfoMacro GetFormClan(long clanId)
    {
        int fame;
        int.TryParse(inputFame.text, out fame);
        return new ClanInfoMacro(clanId, inputName.text.Trim(), _iconType, 0, _joinCondation, fame, 0, 0, 0, inputDescription.text);
    }

    /// <summary>
    /// The server answers a created clan with the player's clan info, which takes the player to it.
    /// </summary>
    protected virtual void OnSubmit(int idx)
    {
        ClanInfoMacro clan = GetFormClan(0);
        if (string.IsNullOrEmpty(clan.ClanName))
        {
            return;
        }
        NetMessageCenter.Instance.SendMessageImmediately(new CgCreateClan(MapDataCollection.PlayerId, clan));
    }
}

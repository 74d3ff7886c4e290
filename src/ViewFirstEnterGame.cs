using UnityEngine;

/// <summary>
/// Greets a player on the first start: play on as a new player, which asks for a nick name, or
/// log in to an account played before.
/// </summary>
[AddComponentMenu("UI/Login/ViewFirstEnterGame")]
class ViewFirstEnterGame : MessageBoxBase
{
    public ItemButton btnNewGame;
    public ItemButton btnLogin;

    protected override void Init()
    {
        base.Init();
        btnNewGame.SetBtnCallback(0, OnNewGame);
        btnLogin.SetBtnCallback(0, OnLogin);
    }

    public override float ZPos
    {
        get
        {
            return -200f;
        }
    }

    private void OnClose(int idx)
    {
        DeActiveAnim();
    }

    public void Open()
    {
        ActiveAnim(false, true, false);
    }

    private void OnNewGame(int idx)
    {
        OnClose(0);
        LoginManager.Instance.OpenFirstNickNameView();
    }

    private void OnLogin(int idx)
    {
        OnClose(0);
        LoginManager.Instance.OpenLoginView();
    }

    public override void Close()
    {
        OnClose(0);
    }

    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.FirstEnterGame; }
    }
}

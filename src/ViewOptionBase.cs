/*
 * Shared settings panel. It toggles music, sound effects and rune display, shows the player's
 * titled name, level and experience, and opens the credits, help or title-selection views. Init
 * binds every button to OnButtonPressede with its ButtonType value as the index, and that handler
 * casts the index back to pick an action. RefreshByConfig redraws the toggle buttons after each
 * change, and RefreshPlayerInfo redraws the player block, which a UI message listener repeats when
 * player info changes. Derived screens extend RefreshByConfig and add their own account buttons.
 */
using System;
using UnityEngine;

class ViewOptionBase : ViewBase
{
    /// <summary>
    /// These values double as the callback index passed to OnButtonPressede, so they must stay in
    /// step with the casts in Init and the switch cases.
    /// </summary>
    protected enum ButtonType
    {
        Music = 0,
        SFX = 1,
        Language = 2,
        Credits = 3,
        Help = 4,
        Vip = 5,
        PlayerTitle = 6,
        Rune = 7,
    }

    /// <summary>
    /// Background sprites for the on and off states. Music and SFX share the same pair, and the
    /// rune button reuses the music ones.
    /// </summary>
    private const string SpriteMusicOn = "BtnBlue";
    private const string SpriteMusicOff = "BtnRed2";
    private const string SpriteSfxOn = "BtnBlue";
    private const string SpriteSfxcOff = "BtnRed2";

    private const string SpriteMusicOnIcon = "bgm_on";
    private const string SpriteMusicOffIcon = "bgm_off";
    private const string SpriteSfxOnIcon = "sound_on";
    private const string SpriteSfxOffIcon = "sound_off";

    private const string MultiLanIconName = "Flag";

    public ItemButton ButtonMusic;
    public ItemButton ButtonSFX;
    public ItemButton ButtonLanguage;
    public ItemButton ButtonCredits;
    public ItemButton ButtonHelp;
    public ItemButton ButtonPlayerTitle;

    public UISprite musicIcon;
    public UISprite sfxIcon;
    public UILabel LabelLevel;
    public UILabel LabelExp;
    public UISlider SliderExp;
    public UILabel LabelName;
    public UILabel LabelSupport;

    public ItemButton ButtonRune;
    public UISprite DisableRune;

    public override float ZPos
    {
        get { return -50f; }
    }

    protected override void Init()
    {
        base.Init();
        ButtonMusic.SetBtnCallback((int)ButtonType.Music, OnButtonPressede);
        ButtonSFX.SetBtnCallback((int)ButtonType.SFX, OnButtonPressede);
        ButtonLanguage.SetBtnCallback((int)ButtonType.Language, OnButtonPressede);
        // The language button only gets its flag background; its case in the switch does nothing.
        ButtonLanguage.SetBackgoundSprite(MultiLanIconName.GetMultLanIcon());

        ButtonCredits.SetBtnCallback((int)ButtonType.Credits, OnButtonPressede);
        ButtonHelp.SetBtnCallback((int)ButtonType.Help, OnButtonPressede);
        ButtonPlayerTitle.SetBtnCallback((int)ButtonType.PlayerTitle, OnButtonPressede);

        ButtonRune.SetBtnCallback((int) ButtonType.Rune, OnButtonPressede);
    }

    public void OpenView()
    {
        // Plays the open animation, then fills the toggles and the player block; OnUIMsg refreshes
        // the player block again later.
        ActiveAnim(true, false, false);
        RefreshByConfig();
        RefreshPlayerInfo();
    }

    void RefreshPlayerInfo()
    {
        LabelName.text = TitleManager.FillPlayerNameWithTitle(Level.Instance.PlayerRole.NickName,
                    TitleManager.Instance.CurrentPlayerTitleId, TitleManager.FillStyle.OneLineWithAngleBrackets);
        LabelLevel.text = Level.Instance.PlayerRole.PlayerLevel.ToString();
        LabelExp.text = string.Format("{0}/{1}",
                                      Level.Instance.PlayerRole.PlayerExp,
                                      Level.Instance.PlayerRole.PlayerCurMaxExp);
        // The 1f factor makes the division floating-point, and Clamp keeps the bar within 0..1.
        // For example, 30 exp of 120 gives 0.25, and 150 of 120 is held at 1.
        SliderExp.sliderValue = Mathf.Clamp(Level.Instance.PlayerRole.PlayerExp / (Level.Instance.PlayerRole.PlayerCurMaxExp * 1f), 0f, 1f);
    }

    protected virtual void RefreshByConfig()
    {
        ButtonMusic.SetBackgoundSprite(Level.SettingData.MusicOn ? SpriteMusicOn : SpriteMusicOff);
        // With an icon sprite assigned, the icon shows the state and the label is blanked; without
        // one, the label reads the localized on or off text.
        if (musicIcon != null)
        {
            ButtonMusic.SetLabelText(string.Empty);
            musicIcon.spriteName = Level.SettingData.MusicOn ? SpriteMusicOnIcon : SpriteMusicOffIcon;
        }
        else
        {
            ButtonMusic.SetLabelText(Level.SettingData.MusicOn ? Localization.instance.Get("SETTINGS_ON") : Localization.instance.Get("SETTINGS_OFF"));
        }
        

        ButtonSFX.SetBackgoundSprite(Level.SettingData.SfxOn ? SpriteSfxOn : SpriteSfxcOff);
        if (sfxIcon != null)
        {
            ButtonSFX.SetLabelText(string.Empty);
            sfxIcon.spriteName = Level.SettingData.SfxOn ? SpriteSfxOnIcon : SpriteSfxOffIcon;
        }
        else
        {
            ButtonSFX.SetLabelText(Level.SettingData.SfxOn ? Localization.instance.Get("SETTINGS_ON") : Localization.instance.Get("SETTINGS_OFF"));
        }

        // The rune button follows the player role's IsDisplayBuildingRuneInfo, not
        // SettingData.ShowRune, and the DisableRune overlay shows when that flag is off.
        if (Level.Instance.PlayerRole.IsDisplayBuildingRuneInfo)
        {
            ButtonRune.SetBackgoundSprite(SpriteMusicOn);
            DisableRune.gameObject.SetActive(false);
        }
        else
        {
            ButtonRune.SetBackgoundSprite(SpriteMusicOff);
            DisableRune.gameObject.SetActive(true);
        }
    }

    protected void OnButtonPressede(int idx)
    {
        var type = (ButtonType) idx;
        switch (type)
        {
            case ButtonType.Music:
                {
                    // Flips the stored setting, then redraws so the background and the icon or
                    // label match the new state.
                    var toggle = !Level.SettingData.MusicOn;
                    Level.SettingData.MusicOn = toggle;
                    RefreshByConfig();
                    break;
                }
            case ButtonType.SFX:
                {
                    var toggle = !Level.SettingData.SfxOn;
                    Level.SettingData.SfxOn = toggle;
                    RefreshByConfig();
                    break;
                }
            case ButtonType.Language:
                break;
            case ButtonType.Credits:
                {
                    CloseView(0);
                    var view = UIManager.Instance.GetViewByType(typeof(ViewCredit)) as ViewCredit;
                    view.OpenView();
                    break;
                }
            case ButtonType.Help:
                {
                    CloseView(0);
                    var view = UIManager.Instance.GetViewByType(typeof(ViewHelp)) as ViewHelp;
                    view.OpenView();
                    break;
                }
            case ButtonType.Vip:
                {
                    CloseView(0);
                    var view = UIManager.Instance.GetViewByType(typeof(ViewVipDetail)) as ViewVipDetail;
                    if (view != null)
                    {
                        view.OpenView(false);
                    }
                    break;
                }
            case ButtonType.PlayerTitle:
                {
                    var view = UIManager.Instance.GetViewByType(typeof(ViewTitleSelection)) as ViewTitleSelection;
                    // Opens title selection only if the view exists and isn't already active, and
                    // unlike credits and help it leaves this panel open.
                    if (view != null && !view.gameObject.activeSelf)
                    {
                        view.OpenView();
                    }
                }
                break;
            case ButtonType.Rune:
                {
                    // Flips the stored setting and tells the player role to switch its rune
                    // display; the redraw then reads the role's flag.
                    Level.SettingData.ShowRune = !Level.SettingData.ShowRune;
                    Level.Instance.PlayerRole.ChangeShowRuneInfoStatus();
                    RefreshByConfig();
                    break;
                }
            default:
                // Any index outside the enum values, for example 8, throws.
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Paired with UnRegisterLister, which removes the same handler from the same UI channel.
    /// </summary>
    protected override void RegisterLister()
    {
        base.RegisterLister();
        MsgCenter.GUICenter.AddListener(OnUIMsg, MsgInternalDefine.UI);
    }

	void OnUIMsg(MsgBase msg)
	{
		var uiMsg = msg as MsgUI;
		if (uiMsg != null)
		{
			// Only onChangePlayerInfo is handled; other UI messages and any message that isn't a
			// MsgUI are ignored.
			switch (uiMsg.msgType)
			{
			    case MsgUIDefine.onChangePlayerInfo:
				    RefreshPlayerInfo();
				break;
			}
		}
	}

    protected override void UnRegisterLister()
    {
        base.UnRegisterLister();
        MsgCenter.GUICenter.RemoveListener(OnUIMsg, MsgInternalDefine.UI);
    }
}

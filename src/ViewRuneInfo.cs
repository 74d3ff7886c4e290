/*
 * Shows a detail card for one rune with its icon, level, name, description and target text.
 * OpenView fills these fields, shows the description block and hides the info block. The close
 * button only plays the hide animation.
 */
using UnityEngine;

/// <summary>
/// 符文详情查看界面
/// </summary>
public class ViewRuneInfo : ViewBase
{
    public ItemRuneButton runeBtn;
    public UILabel RuneName;
    public UILabel RuneDesc;
    public UILabel RuneTarget;
    public Transform infoRoot;
    public Transform descRoot;

    public override float ZPos
    {
        get { return -150f; }
    }

    public override bool IsShowBackground()
    {
        return true;
    }

    /// <summary>
    /// Turns off the base view's show and hide animation for this card.
    /// </summary>
    protected override bool EnableShowHideAnimation
    {
        get { return false; }
    }

    protected override void Init()
    {
        base.Init();
        btnClose.SetBtnCallback(0, CloseView);
    }

    public void OpenView(RuneInfo rune)
    {
        ActiveAnim(false);
        descRoot.gameObject.SetActive(true);
        infoRoot.gameObject.SetActive(false);
        // The rune's sprite is applied as the button background, and the level label shows the
        // rune's level number.
        runeBtn.ButtonRune.SetBackgoundSprite(rune.SpriteName);
        runeBtn.LabelLevel.text = rune.runeProperty.Level.ToString();
        RuneDesc.text = rune.Description;
        RuneName.text = rune.DisplayName;
        RuneTarget.text = rune.UseTargetDescription;
    }

    protected override void CloseView(int idx)
    {
        DeActiveAnim();
    }
}

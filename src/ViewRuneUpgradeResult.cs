/*
 * Shows the outcome of a rune upgrade, and is also used as a plain rune info card. OpenView picks
 * one of three layouts: a null rune shows the failure root and sound; justShowInfo shows only the
 * description with an empty title; any other call shows the success layout with its sound and
 * sends a RuneEnhance quest message.
 */
using UnityEngine;


[AddComponentMenu("UI/Views/ViewRuneUpgradeResult")]
class ViewRuneUpgradeResult : ViewBase
{
    public UILabel Title;

    public ItemRuneButton runeBtn;
    public UILabel RuneName;
    public UILabel RuneDesc;
    public UILabel RuneTarget;

    public Transform successRoot;
    public Transform faildRoot;
    public Transform descRoot;

    public override float ZPos
    {
        get
        {
            return -150;
        }
    }

    public override bool IsShowBackground()
    {
        return true;
    }

    protected override bool EnableShowHideAnimation
    {
        get
        {
            return true;
        }
    }
    protected override void Init()
    {
        base.Init();

        btnClose.SetBtnCallback(0, CloseView);
    }

    /// <summary>
    /// A null rune means a failed upgrade. justShowInfo matters only when a rune is given.
    /// </summary>
    public void OpenView(RuneInfo rune, bool justShowInfo = false)
    {
        ActiveAnim();
        if (rune == null)
        {
            faildRoot.gameObject.SetActive(true);
            AudioManager.Instance.PlayClip("sfx_rune_upgradefaild", AudioManager.AudioType.sfx, false, false);
            successRoot.gameObject.SetActive(false);
            descRoot.gameObject.SetActive(false);
            Title.text = Localization.instance.Get("INFO_CRAFT_FAIL");
        }
        else
        {
            // notify upgrade here
            if (!justShowInfo)
                MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.RuneEnhance, rune.id));
            if (justShowInfo)
            {
                faildRoot.gameObject.SetActive(false);
                successRoot.gameObject.SetActive(false);
                descRoot.gameObject.SetActive(true);
                // Info mode shows an empty title and no success or failure root.
                Title.text = string.Empty;
                runeBtn.ButtonRune.SetBackgoundSprite(rune.SpriteName);
                runeBtn.LabelLevel.text = rune.runeProperty.Level.ToString();

                RuneDesc.text = rune.Description;
                RuneName.text = rune.DisplayName;
                RuneTarget.text = rune.UseTargetDescription;
            }
            else
            {
                AudioManager.Instance.PlayClip("sfx_rune_upgradesuccess", AudioManager.AudioType.sfx, false, false);
                faildRoot.gameObject.SetActive(false);
                successRoot.gameObject.SetActive(true);
                descRoot.gameObject.SetActive(true);
                Title.text = Localization.instance.Get("INFO_CRAFT_SUCCESS");
                runeBtn.ButtonRune.SetBackgoundSprite(rune.SpriteName);
                runeBtn.LabelLevel.text = rune.runeProperty.Level.ToString();

                RuneDesc.text = rune.Description;
                RuneName.text = rune.DisplayName;
                RuneTarget.text = rune.UseTargetDescription;
            }
        }
    }

    protected override void CloseView(int idx)
    {
        // Closing only runs the hide animation; the next OpenView sets every root again.
        DeActiveAnim();
    }
}

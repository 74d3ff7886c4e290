/// <summary>
/// Shows one rune slot on a button in one of three states. SetBySlot binds the press callback and
/// index first, so a null slot, which only logs an error, leaves the button wired but its display
/// unchanged. A locked slot shows the Lock background and a localized locked label. An unlocked
/// slot with no rune hides the background and shows a localized empty label. Otherwise SetByRuneId
/// looks up the rune and shows its sprite, name, level and description, and falls back to
/// SetNoRune, which clears everything, when the lookup returns null. LabelDesc may be left
/// unassigned.
/// </summary>
public class ItemRuneButton : ItemBase
{
    public ItemButton ButtonRune;
    public UILabel LabelLevel;
    public UISprite SpriteLevelStar;
    public UILabel LabelRuneName;
    public UILabel LabelDesc;

    public void SetBySlot(RuneSlot slot, ItemButton.OnButtonIdxPressedDelegate callback, int idx = 0)
    {
        ButtonRune.SetBtnCallback(idx, callback);

        if (slot == null)
        {
            UnityEngine.Debug.LogError("Empty slot set!!!");
            return;
        }

        if (slot.Islock())
        {
            ButtonRune.background.gameObject.SetActive(true);
            ButtonRune.SetBackgoundSprite("Lock");
            
            SpriteLevelStar.gameObject.SetActive(false);
            LabelLevel.text = string.Empty;
            ButtonRune.SetLabelText(Localization.instance.Get("RUNE_SLOT_LOCKED"));
            if(LabelDesc != null)
            {
                LabelDesc.text = string.Empty;
            }
        }
        else if (!slot.HasRuneInSlot())
        {
            ButtonRune.background.gameObject.SetActive(false);
            SpriteLevelStar.gameObject.SetActive(false);
            LabelLevel.text = string.Empty;
            ButtonRune.SetLabelText(Localization.instance.Get("RUNE_SLOT_EMPTY"));
            if (LabelDesc != null)
            {
                LabelDesc.text = string.Empty;
            }
        }
        else
        {
            SetByRuneId(slot.RuneId);
        }
    }

    public void FillDataByItemDataBase(ItemDataBase data)
    {
        RuneSlot slot = data.objectData as RuneSlot;
        SetBySlot(slot, data.callback, data.type);
    }

    public void SetByRuneId(int runeId)
    {
        RuneInfo info = RuneManager.GetRuneInfo(runeId);
        if (info == null)
        {
            SetNoRune();
            return;
        }

        ButtonRune.background.gameObject.SetActive(true);
        ButtonRune.SetBackgoundSprite(info.SpriteName);
        SpriteLevelStar.gameObject.SetActive(true);
        ButtonRune.SetLabelText(info.DisplayName);
        LabelLevel.text = info.runeProperty.Level.ToString();
        if (LabelDesc != null)
        {
            LabelDesc.text = info.Description;
        }
    }

    void SetNoRune()
    {
        ButtonRune.background.gameObject.SetActive(false);
        ButtonRune.SetLabelText(string.Empty);
        SpriteLevelStar.gameObject.SetActive(false);
        LabelLevel.text = string.Empty;
        if (LabelDesc != null)
        {
            LabelDesc.text = string.Empty;
        }
        
    }
}

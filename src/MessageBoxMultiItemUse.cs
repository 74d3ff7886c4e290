/*
 * Lets the player pick how many of an owned resource item to use, then reports the choice. Open
 * loads the owned stack and the resource type and amount each item grants, and starts at the full
 * count. The minus and plus buttons step the count with wraparound, and RefreshDisplay shows it
 * with the total grant. Confirming first checks whether the grant would exceed the resource's
 * capacity and, if so, queues an OkCancel warning whose OK completes the use. The confirm delegate
 * then receives the item id and count.
 */
using UnityEngine;
using Message;

[AddComponentMenu("UI/Views/MessageBoxMultiItemUse")]
class MessageBoxMultiItemUse : MessageBoxBase
{
    public delegate void UseResConfirmDelegent(Message.ItemMacro it);
    public UILabel num;
    public UILabel addResNum;
    public UISprite icon;
    public UISprite resIcon;

    public ItemButton minus;
    public ItemButton plus;
    public ItemButton confirm;
    public ItemButton btnclose;

    /// <summary>
    /// The number of items chosen, kept between 1 and item.Count by the button handlers.
    /// </summary>
    protected int curUseCount;
    protected UseResConfirmDelegent confirmDelegent;
    protected Message.ItemMacro item;

    protected ItemBagManager.ResourceType addType;
    protected int addCount;

    public override float ZPos
    {
        get
        {
            return -150f;
        }
    }

    protected override void Init()
    {
        base.Init();
        plus.SetBtnCallback(0, this.OnPlusClick);
        minus.SetBtnCallback(0, this.OnMinusClick);
        confirm.SetBtnCallback(0, this.OnConfirmClick);
        btnclose.SetBtnCallback(0, this.OnClose);
    }

    private static string GetSpriteName(ItemBagManager.ResourceType resType)
    {
        switch (resType)
        {
            case ItemBagManager.ResourceType.gold:
                return "Gold";
            case ItemBagManager.ResourceType.mana:
                return "Energy";
            case ItemBagManager.ResourceType.soul:
                return "BattleSoul";
            default:
                throw new System.Exception("the type is not validate" + resType);
        }
    }

    /// <summary>
    /// Returns true when adding itemCount * resNum to the current amount would exceed capacity. For
    /// example, capacity 1000 with 900 gold and 3 items of 50 gives 1050, so true. Reaching the
    /// capacity exactly is not full. Types other than gold, mana and soul throw.
    /// </summary>
    private static bool CheckResourceFull(ItemBagManager.ResourceType resType, int resNum, int itemCount)
    {
        switch (resType)
        {
            case ItemBagManager.ResourceType.gold:
                int goldCapacity = Level.Instance.PlayerRole.ResourceManager.GoldCapacity;
                int curGold = Level.Instance.PlayerRole.ResourceManager.Gold;
                if (goldCapacity < curGold + itemCount*resNum)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            case ItemBagManager.ResourceType.mana:
                int manaCapacity = Level.Instance.PlayerRole.ResourceManager.ManaCapacity;
                int curMana = Level.Instance.PlayerRole.ResourceManager.Mana;
                if (manaCapacity < curMana + itemCount * resNum)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            case ItemBagManager.ResourceType.soul:
               int soulCapacity = Level.Instance.PlayerRole.ResourceManager.SoulCapacity;
               int curSoul = Level.Instance.PlayerRole.ResourceManager.Soul;
               if (soulCapacity < curSoul + itemCount * resNum)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            default:
                throw new System.Exception("the type is not validate" + resType);
        }
    }

    private void OnConfirmClick(int idx)
    {
        // When this is the running box, queuing the warning closes it, since its BoxType differs
        // from OkCancel. The stored item and count stay set, so OnUseItemConfirm still works when
        // the warning's OK is pressed.
        if (CheckResourceFull(addType, addCount, curUseCount))
        {
            MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("TITLE_RESOURCE_OVERFLOW"), Localization.instance.Get("CONTENT_RESOURCE_OVERFLOW")
                                                              , Localization.instance.Get("OKAY"), Localization.instance.Get("CANCEL"), OnUseItemConfirm, 0, MessageBoxManager.MessageBoxType.OkCancel);
        }
        else
        {
            this.OnUseItemConfirm(0);
        }
    }

    private void OnUseItemConfirm(int idx)
    {
        // The delegate is cleared after one call, so a repeated confirm cannot invoke it again
        // until Open sets a new one.
        if (confirmDelegent != null)
        {
            confirmDelegent(new Message.ItemMacro(item.ItemId, curUseCount));
            confirmDelegent = null;
        }
        this.OnSubmit(curUseCount);
    }

    private void OnMinusClick(int idx)
    {
        // Wraps below 1 to the full count; for example, with 5 owned, pressing minus at 1 gives 5.
        curUseCount--;
        if (curUseCount < 1)
        {
            curUseCount = item.Count;
        }
        
        this.RefreshDisplay();
    }

    private void OnPlusClick(int idx)
    {
        // Wraps above the owned count back to 1; for example, pressing plus at 5 of 5 gives 1.
        curUseCount++;
        if (curUseCount > item.Count)
        {
            curUseCount = 1;
        }
        
        this.RefreshDisplay();
    }

    public void Open(int itemId, UseResConfirmDelegent delConfirm)
    {
        this.item = Level.Instance.PlayerRole.ItemBagManager.GetOwnedItemById(itemId);
        
        var staticItem = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(itemId);
        // Fills addType and addCount from the static item data. These drive the resource icon, the
        // displayed total and the capacity check.
        ItemBagManager.GetResourceItemAtrribute(staticItem, out this.addType, out this.addCount);

        this.confirmDelegent = delConfirm;
        // Defaults to using the whole stack.
        this.curUseCount = item.Count;
        this.ActiveAnim(false, true, false);

        this.icon.spriteName = staticItem.Icon;
        this.resIcon.spriteName = GetSpriteName(addType);
    }

    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.MultiItemUse; }
    }

    /// <summary>
    /// Closing by the manager or by the close button only hides the box; the confirm delegate is
    /// not called.
    /// </summary>
    public override void Close()
    {
        OnClose(0);
    }

    private void OnClose(int idx)
    {
        this.DeActiveAnim();
    }

    private void RefreshDisplay()
    {
        // For example, 3 chosen of 5 owned, each granting 50, shows "3/5" and 150.
        this.num.text = curUseCount + "/" + item.Count;
        this.addResNum.text = (addCount*curUseCount).ToString();
    }

    public override void RefreshView()
    {
        base.RefreshView();
        this.RefreshDisplay();
    }
}

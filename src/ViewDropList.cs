/*
 * Shows the loot a battle left untreated and lets the player keep or sell it, one item at a time
 * or all at once. RefreshData copies the incoming list into _dropList and closes the view when it
 * is empty. Otherwise it fills the row panel and switches the keep-all button between storing
 * everything and opening bag management, depending on whether everything fits. Keep and sell
 * actions only send requests to the inventory and item bag managers. The list is rebuilt when the
 * onDealWithUntreatedItemSuccess UI message arrives. Every row index refers to _dropList, and the
 * same index is passed to battleDropedManager.GetDropedEquipInfo for equipment.
 */
using System;
using System.Collections.Generic;
using Message;
using UnityEngine;
using AutoGenerate.Data;

[AddComponentMenu("UI/Views/ViewDropList")]
class ViewDropList : ViewBase
{
    public enum ViewOpenSourceType
    {
        Normal,
        Shop,
    }
    #region field
    /// <summary>
    /// Set through SetOpenSource. With Shop, emptying the list reopens the store on its rune tab
    /// and then resets this back to Normal.
    /// </summary>
    private ViewOpenSourceType _openSourceType = ViewOpenSourceType.Normal;

    /// <summary>
    /// Used when equipment has more than two property rows; smallItemInfo is used for everything
    /// else.
    /// </summary>
    public DropItemInfoPad bigItemInfo;

    public DropItemInfoPad smallItemInfo;

    public PanelItemDropList dropItemList;

    public ItemButton btnSellAll;

    public ItemButton btnStorageAll;

    /// <summary>
    /// Index of the selected row. OpenView resets it to 0, and so does a refresh that leaves it out
    /// of range.
    /// </summary>
    protected int curSel = 0;


    #endregion field

    /// <summary>
    /// Holds this view's own copy of the drops; RefreshData clears and refills it rather than
    /// replacing the reference.
    /// </summary>
    public List<BattleDropedManager.DropItemProperty> _dropList = new List<BattleDropedManager.DropItemProperty>();
    public void SetOpenSource( ViewOpenSourceType type )
    {
        _openSourceType = type;
    }

    public bool IsHaveUntradedItems
    {
        get { return _dropList.Count > 0; }
    }

    public override float ZPos
    {
        get
        {
            return -25;
        }
    }

    protected override void Init()
    {
        base.Init();
        // Each row callback receives the index of the row inside _dropList.
        dropItemList.ItemSelectedCallback = OnItemSelected;
        dropItemList.ItemSellCallBack = OnSellItemClick;
        dropItemList.ItemStorageCallBack = OnStorageClick;
        btnSellAll.SetBtnCallback( 0 , OnSellAllClick );
        btnStorageAll.SetBtnCallback( 0 , OnStorageAllItems );
    }

    private void OnSellAllClick( int idx )
    {
        // The dialog title is formatted with the number of drops, not with the sum of stack
        // counts.
        string descLabel = string.Format( Localization.instance.Get( "ITEM_SELL_ALL_TITLE" ) , _dropList.Count );
        int goldPrice , manaPrice;
        GetAllSellPrice( out goldPrice , out manaPrice );
        // The confirm callback receives idx, although the sell-all path does not use it.
        MessageBoxManager.Instance.OpenMessageBoxCostOkCancel( Localization.instance.Get( "ITEM_SELL_ALL" ) ,
                                                               descLabel , goldPrice.ToString() , "Gold" , manaPrice.ToString() ,
                                                               "Energy" , Localization.instance.Get( "OKAY" ) , Localization.instance.Get( "CANCEL" ) ,
                                                               OnSellAllDropItemListConfirm , idx );
    }

    /// <summary>
    /// Sums flat prices. Each equipment drop adds 1000 gold and 1000 mana whatever its kind, and
    /// items and runes add 100 of each per unit of stack count. For example, one equipment drop
    /// plus a rune stack of 3 gives 1300 gold and 1300 mana. An empty list yields 0 and 0, and
    /// other drop types add nothing.
    /// </summary>
    private void GetAllSellPrice( out int goldPrice , out int manaPrice )
    {
        goldPrice = 0;
        manaPrice = 0;
        foreach( var drop in _dropList )
        {
            switch( drop.dropType )
            {
                case BattleDropedManager.DropedType.Equip:
                    goldPrice += 1000;
                    manaPrice += 1000;
                    break;
                case BattleDropedManager.DropedType.Item:
                case BattleDropedManager.DropedType.Rune:
                    goldPrice += 100 * drop.item.Count;
                    manaPrice += 100 * drop.item.Count;
                    break;
            }
        }
    }

    void CheckDropListAndCloseView()
    {
        Debug.Log( "check the drop list " + _dropList.Count );
        // Runs only when the list is empty. In Attack mode the player is sent home instead of the
        // view simply closing.
        if( _dropList.Count <= 0 )
        {
            //	Close it;
            // if attack, back home;
            if( Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack )
            {
                Level.OnBackHome( false );
            }
            else if( _openSourceType == ViewOpenSourceType.Shop )
            {
                // Closes this view before reactivating the store view, so the store appears alone.
                CloseView();
                ViewStoreBuilding viewStore = UIManager.Instance.GetViewByType( typeof( ViewStoreBuilding ) ) as ViewStoreBuilding;
                if( viewStore != null )
                {
                    viewStore.SetStoreType( ViewStore.StoreType.Rune );
                    viewStore.ActiveAnim();
                }
                // Resetting the source means later empty lists take the plain close path.
                _openSourceType = ViewOpenSourceType.Normal;
            }
            else
            {
                CloseView();
            }
        }
    }

    private void OnStorageAllItems( int idx )
    {
        ItemDropItem.ItemCannotStorageReason reason = GetCannotStorageAll( _dropList );
        // The reason is a set of flags, so any value above None means at least one bag cannot take
        // its share.
        if( reason > 0 )
        {
            ShowErrorOperationTips( reason );
        }
        else
        {
            List<int> equips = new List<int>();
            List<UntreatedItemListMacro> items = new List<UntreatedItemListMacro>();
            // An index loop is used because equipment lookups go by position in the drop list.
            for( int i = 0 ; i < _dropList.Count ; i++ )
            {
                var drop = _dropList[ i ];
                switch( drop.dropType )
                {
                    case BattleDropedManager.DropedType.Equip:
                        var equip = BattleLogManager.Instance.battleDropedManager.GetDropedEquipInfo( i );
                        if( equip != null )
                        {
                            equips.Add( equip.EquipId );
                        }
                        break;
                    case BattleDropedManager.DropedType.Item:
                    case BattleDropedManager.DropedType.Rune:
                        items.Add( new UntreatedItemListMacro( ( int )drop.dropSourceType , drop.item.ItemId ) );
                        break;
                }
            }
            // Sends one batched request per kind, and skips a kind that has nothing to send.
            if( equips.Count > 0 )
                Level.Instance.PlayerRole.InvetoryManager.OperationToPendingEquipmentByIdx(
                        InventoryManager.PendingEquipmentOperation.PutToBag , equips.ToArray() , true );
            if( items.Count > 0 )
                Level.Instance.PlayerRole.ItemBagManager.SendOperationToPendingItems( items.ToArray() , ItemBagManager.PendingItemOperation.PutToBag );
        }
    }

    private void OnStorageClick( int idx )
    {
        // Out-of-range indexes are ignored.
        if( idx < _dropList.Count )
        {
            ItemDropItem.ItemCannotStorageReason reason = GetCannotStorageOne( _dropList[ idx ] );
            if( reason > 0 )
            {
                ShowErrorOperationTips( reason );
            }
            else if( idx < _dropList.Count )
            {
                var drop = _dropList[ idx ];
                switch( drop.dropType )
                {
                    case BattleDropedManager.DropedType.Equip:
                        EquipmentInfo equip = BattleLogManager.Instance.battleDropedManager.GetDropedEquipInfo( idx );
                        if( equip != null )
                            Level.Instance.PlayerRole.InvetoryManager.OperationToPendingEquipmentByIdx(
                                    InventoryManager.PendingEquipmentOperation.PutToBag , new int[] { equip.EquipId } , true );
                        break;
                    case BattleDropedManager.DropedType.Item:
                    case BattleDropedManager.DropedType.Rune:
                        // A single item or rune goes through PutUntreatedItemInBag rather than the
                        // batched pending-item request.
                        Level.Instance.PlayerRole.ItemBagManager.PutUntreatedItemInBag(
                                drop.item.ItemId , ( ItemBagManager.ItemSourceType )drop.dropSourceType );
                        break;
                }
            }
        }
    }

    private void OnSellItemClick( int idx )
    {
        if( idx < _dropList.Count )
        {
            var drop = _dropList[ idx ];
            string name = Localization.instance.Get( "ITEM_SELL_TITLE" );
            int goldPrice , manaPrice;
            // The prices match what GetAllSellPrice charges for one drop of the same type.
            switch( drop.dropType )
            {
                case BattleDropedManager.DropedType.Equip:
                    EquipmentInfo equip = BattleLogManager.Instance.battleDropedManager.GetDropedEquipInfo( idx );
                    if( equip != null )
                    {
                        // If no equipment info is found, name keeps the unformatted title.
                        name = string.Format( name , EquipmentInfo.GetEquipmentName( ( AutoGenerate.Type.EquipName )equip.EquipName ) );
                    }
                    goldPrice = 1000;
                    manaPrice = 1000;
                    break;
                case BattleDropedManager.DropedType.Item:
                    ItemProperty item = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName( drop.item.ItemId );
                    name = string.Format( name , Localization.instance.Get( item.ItemName ) );
                    goldPrice = 100 * drop.item.Count;
                    manaPrice = 100 * drop.item.Count;
                    break;
                case BattleDropedManager.DropedType.Rune:
                    RuneProperty rune = RuneInfo.GetRunePropertyByItemId( drop.item.ItemId );
                    name = string.Format( name , RuneManager.GetRuneInfo( rune.Id ).DisplayName );
                    goldPrice = 100 * drop.item.Count;
                    manaPrice = 100 * drop.item.Count;
                    break;
                default:
                    // Any other drop type throws instead of opening a dialog.
                    throw new Exception( "the drop item is not validate" + drop.dropType );
            }
            MessageBoxManager.Instance.OpenMessageBoxCostOkCancel( Localization.instance.Get( "SELL_ITEM" ) ,
                                                                   name , goldPrice.ToString() , "Gold" , manaPrice.ToString() ,
                                                                   "Energy" , Localization.instance.Get( "OKAY" ) , Localization.instance.Get( "CANCEL" ) ,
                                                                   SellOneItemConfirm , idx );
        }
    }

    /// <summary>
    /// Runs after the player confirms. It reads _dropList and the equipment info at that moment,
    /// using the index captured when the dialog opened.
    /// </summary>
    private void SellOneItemConfirm( int idx )
    {
        var drop = _dropList[ idx ];
        switch( drop.dropType )
        {
            case BattleDropedManager.DropedType.Equip:
                EquipmentInfo equip = BattleLogManager.Instance.battleDropedManager.GetDropedEquipInfo( idx );
                Level.Instance.PlayerRole.InvetoryManager.OperationToPendingEquipmentByIdx(
                        InventoryManager.PendingEquipmentOperation.Sell , new int[] { equip.EquipId } , true );
                break;
            case BattleDropedManager.DropedType.Item:
            case BattleDropedManager.DropedType.Rune:
                Level.Instance.PlayerRole.ItemBagManager.SellUntreatedItem( drop.item.ItemId , ( ItemBagManager.ItemSourceType )drop.dropSourceType );
                break;
        }
    }

    private ItemDropItem.ItemCannotStorageReason GetCannotStorageOne( BattleDropedManager.DropItemProperty dropitem )
    {
        // Returns None when the drop fits. Equipment checks whether the store is full, and items
        // and runes check whether the bag can take one more of that ItemId.
        ItemDropItem.ItemCannotStorageReason reason = ItemDropItem.ItemCannotStorageReason.None;
        switch( dropitem.dropType )
        {
            case BattleDropedManager.DropedType.Equip:
                if( Level.Instance.PlayerRole.InvetoryManager.IsStoreFull() )
                {
                    reason |= ItemDropItem.ItemCannotStorageReason.EquipmentBagFull;
                }
                break;
            case BattleDropedManager.DropedType.Item:
            case BattleDropedManager.DropedType.Rune:
                if( !Level.Instance.PlayerRole.ItemBagManager.IsBagCouldPutInOneItem( dropitem.item.ItemId ) )
                {
                    reason |= ItemDropItem.ItemCannotStorageReason.BagItemFull;
                }
                break;
        }
        return reason;
    }

    private static void ShowErrorOperationTips( ItemDropItem.ItemCannotStorageReason reason )
    {
        // Shows the same red full-bag text whichever flag is set; the reason only decides whether
        // this is called.
        LeTextAnimatorManager.ThrowScreenEffect( "ui/TextEffect/ScreenTextEffect" , Localization.instance.Get( "ITEM_FULL_TITLE" ) , LeTextAnimatorManager.Red , false , 0f );
    }

    /// <summary>
    /// Checks whether every drop fits at once. Equipment drops are counted against the free slots.
    /// Item and rune drops are merged into one ItemMacro per ItemId, counting how many drops share
    /// that id, so each drop counts as one whatever its stack size. For example, two drops of one
    /// rune id plus one other item give macros with counts 2 and 1.
    /// </summary>
    private ItemDropItem.ItemCannotStorageReason GetCannotStorageAll( List<BattleDropedManager.DropItemProperty> dropList )
    {
        ItemDropItem.ItemCannotStorageReason reason = ItemDropItem.ItemCannotStorageReason.None;
        int equipCounter = 0;
        List<ItemMacro> items = new List<ItemMacro>();
        foreach( var drop in dropList )
        {
            switch( drop.dropType )
            {
                case BattleDropedManager.DropedType.Equip:
                    equipCounter++;
                    break;
                case BattleDropedManager.DropedType.Item:
                case BattleDropedManager.DropedType.Rune:
                    int idx = items.FindIndex( tmp => tmp.ItemId == drop.item.ItemId );
                    if( idx >= 0 )
                    {
                        items[ idx ].Count++;
                    }
                    else
                    {
                        items.Add( new ItemMacro( drop.item.ItemId , 1 ) );
                    }
                    break;
            }
        }
        // For example, 28 equipment held plus 3 dropped is more than 30 slots, so EquipmentBagFull
        // is set.
        if( Level.Instance.PlayerRole.InvetoryManager.GetEquipmentsCount() + equipCounter > Level.Instance.PlayerRole.InvetoryManager.CurrentSlot )
        {
            reason |= ItemDropItem.ItemCannotStorageReason.EquipmentBagFull;
        }
        // With no item or rune drops, the bag check is skipped.
        if( items.Count > 0 && !Level.Instance.PlayerRole.ItemBagManager.IsBagCouldPutInItemList( items ) )
        {
            reason |= ItemDropItem.ItemCannotStorageReason.BagItemFull;
        }

        return reason;
    }

    /// <summary>
    /// Builds the batched sell requests the same way OnStorageAllItems builds store requests. It
    /// then credits the gold and mana totals locally, and those totals are computed from _dropList
    /// before any request is sent.
    /// </summary>
    private void OnSellAllDropItemListConfirm( int idx )
    {
        List<int> equips = new List<int>();
        List<UntreatedItemListMacro> drops = new List<UntreatedItemListMacro>();
        for( int i = 0 ; i < _dropList.Count ; i++ )
        {
            var drop = _dropList[ i ];
            switch( drop.dropType )
            {
                case BattleDropedManager.DropedType.Equip:
                    EquipmentInfo equip = BattleLogManager.Instance.battleDropedManager.GetDropedEquipInfo( i );
                    if( equip != null )
                        equips.Add( equip.EquipId );
                    break;
                case BattleDropedManager.DropedType.Item:
                case BattleDropedManager.DropedType.Rune:
                    drops.Add( new UntreatedItemListMacro( ( int )drop.dropSourceType , drop.item.ItemId ) );
                    break;
            }
        }
        int goldPrice;
        int manaPrice;
        GetAllSellPrice( out goldPrice , out manaPrice );
        if( equips.Count > 0 )
            Level.Instance.PlayerRole.InvetoryManager.OperationToPendingEquipmentByIdx(
                    InventoryManager.PendingEquipmentOperation.Sell , equips.ToArray() , false );
        if( drops.Count > 0 )
            Level.Instance.PlayerRole.ItemBagManager.SendOperationToPendingItems( drops.ToArray() , ItemBagManager.PendingItemOperation.Sell );
        Level.Instance.PlayerRole.ResourceManager.AddGold(goldPrice);
        Level.Instance.PlayerRole.ResourceManager.AddMana(manaPrice);
    }

    protected override void RegisterLister()
    {
        base.RegisterLister();
        // Listens on the UI channel; UnRegisterLister removes the same handler.
        MsgCenter.GUICenter.AddListener( OnDropListChanged , MsgInternalDefine.UI );
    }

    protected override void UnRegisterLister()
    {
        base.UnRegisterLister();
        MsgCenter.GUICenter.RemoveListener( OnDropListChanged , MsgInternalDefine.UI );
    }

    private void OnDropListChanged( MsgBase note )
    {
        // Unity's overloaded null test makes this false once the view has been destroyed. Only the
        // onDealWithUntreatedItemSuccess message triggers a refresh.
        if( this != null && note as MsgUI != null && ( ( MsgUI )note ).msgType == MsgUIDefine.onDealWithUntreatedItemSuccess )
        {
            List<BattleDropedManager.DropItemProperty> dropList = BattleLogManager.Instance.battleDropedManager.GetDropedItems();
            // Keeps the selection in range after rows disappear; for example, curSel 3 with two
            // drops left becomes 0.
            if( curSel >= dropList.Count )
            {
                curSel = 0;
            }
            // The list is rebuilt without repositioning the rows.
            RefreshData( dropList , false );
            // Reselects after the refresh to update the info pads, even though RefreshData may
            // already have closed the view.
            OnItemSelected( curSel );
        }
    }


    /// <summary>
    /// when the selected item changes; show its properties;
    /// </summary>
    public void OnItemSelected( int idx )
    {
        // An out-of-range index leaves both pads unchanged.
        if( idx < _dropList.Count )
        {
            var tempData = _dropList[ idx ];
            List<ItemDataBase> datas = null;
            bool isEquip = false;
            switch( tempData.dropType )
            {
                case BattleDropedManager.DropedType.Item:
                    ItemProperty ipData = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName( tempData.item.ItemId );
                    if( ipData != null )
                    {
                        datas = ViewItemBag.GetItemProrpertysData( ipData );
                    }
                    break;
                case BattleDropedManager.DropedType.Rune:
                    ItemProperty ip = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(tempData.item.ItemId);
                    // The rune property only decides whether data is shown; the displayed rows
                    // come from the item property.
                    RuneProperty rp = RuneInfo.GetRunePropertyByItemId( tempData.item.ItemId );
                    if( rp != null )
                    {
                        datas = ViewItemBag.GetItemProrpertysData( ip );
                    }
                    break;
                case BattleDropedManager.DropedType.Equip:
                    EquipmentInfo equip = BattleLogManager.Instance.battleDropedManager.GetDropedEquipInfo( idx );
                    if( equip != null )
                    {
                        datas = PanelInventoryPropertyList.GetDropItemEquipPropertyListDatas( equip );
                        // Only equipment with more than two property rows switches to the big pad;
                        // everything else uses the small one.
                        if( datas.Count > 2 )
                        {
                            isEquip = true;
                        }
                    }
                    break;
            }
            if( isEquip )
            {
                smallItemInfo.gameObject.SetActive( false );
                bigItemInfo.gameObject.SetActive( true );
                bigItemInfo.FillData( datas );
            }
            else
            {
                smallItemInfo.gameObject.SetActive( true );
                bigItemInfo.gameObject.SetActive( false );
                smallItemInfo.FillData( datas );
            }
        }
    }

    #region  ViewDoActiveAnimEnd and ViewWillDeActiveAnimStart

    /// <summary>
    /// Animates the view in, fills the list with repositioning, and selects the first drop when
    /// there is one.
    /// </summary>
    public void OpenView( List<BattleDropedManager.DropItemProperty> dropList )
    {
        ActiveAnim( true , false , false );
        RefreshData( dropList , true );
        // If the list was empty, RefreshData has already closed the view or sent the player home.
        if( _dropList.Count > 0 )
        {
            curSel = 0;
            OnItemSelected( 0 );
        }
    }


    public void RefreshData( List<BattleDropedManager.DropItemProperty> dropList , bool reposition )
    {

        // Copies the elements, so later changes to _dropList do not touch the caller's list.
        _dropList.Clear();
        foreach( var drop in dropList )
        {
            _dropList.Add( drop );
        }
        Debug.LogWarning( "the drop list count is " + dropList.Count );
        // This runs before the empty-list return, so an empty list closes the view, returns to the
        // store, or goes home.
        CheckDropListAndCloseView();
        if( dropList.Count == 0 ) return;
        dropItemList.RefreshItemsByData( _dropList , reposition , 0 );
        // A reason of 0 means everything fits. The button is rebound on every refresh, so its
        // handler always matches the current free space.
        ItemDropItem.ItemCannotStorageReason reason = GetCannotStorageAll( dropList );
        if( reason == 0 )
        {
            btnStorageAll.SetBtnCallback( 0 , OnStorageAllItems );
            btnStorageAll.SetBackgoundSprite( "BtnBlue" );
            btnStorageAll.SetLabelText( Localization.instance.Get( "ITEM_KEEP_ALL" ) );
        }
        else
        {
            btnStorageAll.SetBackgoundSprite( "BtnOrange" );
            // When something cannot fit, the same button opens bag management instead of storing.
            btnStorageAll.SetBtnCallback( 0 , OnTrimBagClick );
            btnStorageAll.SetLabelText( Localization.instance.Get( "MANAGE_INVENTORY" ) );
        }
    }

    private void OnTrimBagClick(int idx)
    {
        MessageBoxManager.Instance.OpenMessageBoxBagEntrance();
    }
    #endregion

}

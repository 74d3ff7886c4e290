/*
 * Tracks item and equipment drops in two roles. In battle, InitCanDropedItems loads candidate
 * drops keyed by building uid. CheckBattleDrop moves a building's candidates into the battle-drop
 * list and starts their effect, and Run advances each drop to Collect once its particles stop. For
 * untreated loot, the two Refresh methods each replace their own kind (equips or non-equips) in
 * one shared sorted list. The Treated methods remove single entries and notify the UI, and the Get
 * methods export the remaining ids.
 */
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;
using Message;

public class BattleDropedManager
{
	/// <summary>
	/// Represents one drop entry. In battle it moves from Empty to Drop to Collect through Drop,
	/// Run and Collect.
	/// </summary>
	public class DropItemProperty
	{
		public EquipmentInfo equipmentInfo;
		public InventoryManager.InventorySourceType dropSourceType;
		public int belongBuildingUid;

		/// <summary>
		/// Indexed by (int)dropType, so the order must match DropedType: Equip, Item, Rune, Guard.
		/// </summary>
		public static string[] DropedTypeTexture    = { "Building/Fx/fx_drop_equip", "Building/Fx/fx_drop_item", "Building/Fx/fx_drop_rune", "Building/Fx/fx_drop_guard" };
		
		private FxPair fxdrop;
		private BuildingBase _building;
		
		private StateType _state;
		public DropedType dropType;
		public ItemMacro item;

		public DropItemProperty(InventoryManager.InventorySourceType dropSourceType, DropedType dropType, ItemMacro item)
		{
			this.equipmentInfo = null;
			
			this.dropSourceType = dropSourceType;
			this.dropType = dropType;
			this.SetDropItem(item);
		}

		public DropItemProperty(DropEntityMacro macro)
		{
			this.dropSourceType = InventoryManager.InventorySourceType.Attack;
			this.belongBuildingUid = macro.BuildingId;
			// A DropType of 1 means equipment and the item is stored as is. Any other value is
			// treated as an item and may become a rune through SetDropItem.
			if (macro.DropType == 1)
			{
				this.dropType = DropedType.Equip;
				this.item = new ItemMacro(macro.DropId, 1);
			}
			else
			{
				this.dropType = DropedType.Item;
				this.SetDropItem(new ItemMacro(macro.DropId, 1));	
			}		
		}
		
		private void SetDropItem(ItemMacro dropItem)
		{
			// Only Item drops are checked. An item whose table entry has RelevanceType Rune
			// becomes Rune, which changes its texture and its sort group. Items missing from the
			// table stay Item.
			if (this.dropType == DropedType.Item)
			{
			    ItemProperty itemProperty = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(dropItem.ItemId);
			    if (itemProperty != null)
			    {
			        ItemRelevaceType relevaceType = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(dropItem.ItemId).RelevanceType;
			        if (relevaceType == ItemRelevaceType.Rune)
			        {
			            this.dropType = DropedType.Rune;
			        }
			    }
			}
			this.item = dropItem;
		}

		public void Clean()
		{
			_state = StateType.Empty;
		}
		
		public void Drop(BuildingBase building)
		{
			_building = building;
			// The building is stored on every call, but the effect starts only from Empty, so
			// repeated calls don't replay it.
			if (_state == StateType.Empty)
			{
				this.GotoState(StateType.Drop);
			}
		}
		
		public void Collect()
		{
			if (_state == StateType.Drop)
			{
				this.GotoState(StateType.Collect);
			}
		}	
		
		public void Run(float dt)
		{
			switch (_state)
			{
			    case StateType.Drop:
	                // Moves to Collect once the pooled particle system has stopped. If no effect
	                // was obtained, the entry stays in Drop until Collect is called.
	                if(fxdrop!=null && fxdrop.effect!=null && fxdrop.ps!=null &&fxdrop.ps.isStopped)
	                {
	                     GotoState(StateType.Collect);
	                }
			        break;
			    case StateType.Collect:
			        break;
			}
		}
		
		private enum StateType
		{
			Empty,
			Drop,
			Collect,
		}
		
		private void GotoState(StateType st)
		{
			switch (st)
			{
				case StateType.Drop:
	                 FxPool.Instance.RequestAPreloadFx(FxPool.PreLoadFxName.Drop_item, out fxdrop);
	                 // Both the effect and an optional child named dis_rune get the texture for
	                 // this drop type.
	                 if(fxdrop.effect!=null)
	                 {
		                 fxdrop.effect.transform.position = _building.Root.transform.position;
		                 fxdrop.effect.renderer.material.SetTexture("_MainTex",Resources.Load(DropedTypeTexture[(int)this.dropType]) as Texture);
		                  
		                 Transform trans = fxdrop.effect.transform.FindChild("dis_rune");
		                 if (trans)
		                 {
			                 trans.renderer.material.SetTexture("_MainTex", Resources.Load(DropedTypeTexture[(int)this.dropType]) as Texture);
		                 }
	                 }
					break;
				case StateType.Collect:
					// Reaching Collect tells the attack view, if it is open, about this drop type.
					AttackViewInterface attackView = UIManager.Instance.GetViewByType(typeof(AttackViewInterface)) as AttackViewInterface;
					if (attackView!=null)
					{
						attackView.AddBattleDrop(this.dropType);
					}
					break;
				default:
					break;
			}
			_state = st;	
		}
	}

	public enum DropedType
	{
		Equip,
		Item,
		Rune,
		Guard,
		MaxCount
	}

	/// <summary>
	/// Holds the candidate drops for the current battle, one per server entry, matched to buildings
	/// by belongBuildingUid.
	/// </summary>
	private readonly List<DropItemProperty> _canDropItemPropertys = new List<DropItemProperty>();
	/// <summary>
	/// Holds the untreated drops. Equips and other drops share this list, each refresh replaces
	/// only its own kind, and the list is re-sorted with Compare.
	/// </summary>
	private readonly List<DropItemProperty> _dropedItems = new List<DropItemProperty>();
	private readonly List<UntreatedItemListMacro> _tmpUntreatedItemList = new List<UntreatedItemListMacro>();


	public void InitCanDropedItems(DropEntityMacro[] canDropList)
	{
		this._canDropItemPropertys.Clear();
		if (canDropList == null)
		{
			return;
		}
		foreach (DropEntityMacro dropEntityMacro in canDropList)
		{	
			this._canDropItemPropertys.Add(new DropItemProperty(dropEntityMacro));	
		}
	}
	
	public void RefreshDropedEquipItems(UntreatedEquipMacro[] equipmentInfos)
	{
		// Entries are removed in place. The i-- rechecks the same index after RemoveAt shifts
		// later entries down.
		for (int i = 0; i < this._dropedItems.Count; i++)
		{
			if (this._dropedItems[i].dropType == DropedType.Equip)
			{
				this._dropedItems.RemoveAt(i);
				i--;
			}
		}

		if (equipmentInfos == null)
		{
			return;
		}

        Debug.LogWarning("RefreshDropedEquipItems count " + equipmentInfos.Length);

		foreach (UntreatedEquipMacro macro in equipmentInfos)
		{	
			DropItemProperty dropItemProperty = new DropItemProperty((InventoryManager.InventorySourceType)macro.EquipGetType, 
				DropedType.Equip, new ItemMacro(macro.Equip.EquipName, 1));

			dropItemProperty.belongBuildingUid = -1;
			dropItemProperty.equipmentInfo = new EquipmentInfo(macro.Equip);
			
			this._dropedItems.Add(dropItemProperty);
            Debug.LogWarning("droped equip id " + macro.Equip.EquipId);
		}

		this.SortDropedList();
	}

	public void RefreshDropedItems(List<UntreatedItemListMacro> itemList)
	{
		for (int i = 0; i < this._dropedItems.Count; i++)
		{
			if (this._dropedItems[i].dropType != DropedType.Equip)
			{
				this._dropedItems.RemoveAt(i);
				i--;
			}
		}

		// An empty list still clears the old items; it just adds none and skips sorting.
		if (itemList == null || itemList.Count == 0)
		{
			Debug.Log("item list is null or empty");
			return;
		}

		foreach (UntreatedItemListMacro macro in itemList)
		{	
			DropItemProperty dropItemProperty = new DropItemProperty((InventoryManager.InventorySourceType)macro.ItemGetType, 
				DropedType.Item, new ItemMacro(macro.ItemId, 1));
			
			dropItemProperty.belongBuildingUid = -1;
			this._dropedItems.Add(dropItemProperty);
		}	    

		this.SortDropedList();
	}

	public EquipmentInfo GetDropedEquipInfo(int itemIdx)
	{
		if (itemIdx < 0 || itemIdx >= this._dropedItems.Count)
		{
			return null;
		}

		return this._dropedItems[itemIdx].equipmentInfo;
	}

	private void SortDropedList()
	{
		this._dropedItems.Sort(Compare);
	}

	private int Compare(DropItemProperty x, DropItemProperty y)
	{
		// Entries are grouped in DropedType order, so equips come first, then items, runes and
		// guards. Example: Rune against Item returns a positive value, which puts the item first.
		if (x.dropType != y.dropType)
		{
			return x.dropType.CompareTo(y.dropType);
		}
		
		// Equips are not looked up in the item table and compare equal among themselves.
		if ((int)x.dropType == (int)DropedType.Equip)
		{
	        return 0;
	    }
		
		// Items and runes are ordered by the ascending Sort value of their item table entry.
		int sortX = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(x.item.ItemId).Sort;
		int sortY = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(y.item.ItemId).Sort;
		return sortX.CompareTo(sortY);
	}
	
	public void TreatedDropedEquipItem(int id)
	{
		Debug.LogWarning(string.Format("treated the droped quip item1 {0} {1}", id, this._dropedItems.Count));
        for (int i = 0; i < this._dropedItems.Count; i++)
        {
            if (this._dropedItems[i].dropType != DropedType.Equip)
            {
                continue;
            }

            // Only the first equip with this EquipId is removed, and the UI is notified only when
            // a match is found.
            EquipmentInfo info = this.GetDropedEquipInfo(i);
            if (info != null && info.EquipId == id)
            {
				this._dropedItems.RemoveAt(i);
				MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onDealWithUntreatedItemSuccess));
				break;
            }
        }
	    Debug.LogWarning(string.Format("treated the droped quip item4 {0} {1}", id, this._dropedItems.Count));
	}

	public void TreatedDropedItem(int id)
	{
		// Matches the first non-equip with this ItemId, so duplicates are removed one call at a
		// time.
		int idx = this._dropedItems.FindIndex(tmp => tmp.dropType != DropedType.Equip && tmp.item.ItemId == id);
        if (idx >= 0)
        {
            this._dropedItems.RemoveAt(idx);
            MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onDealWithUntreatedItemSuccess));
        }
	}

	public UntreatedItemListMacro[] GetUntreatedDropedItems()
	{
		// The shared buffer is refilled on each call, and ToArray hands back a separate array.
		this._tmpUntreatedItemList.Clear();
		foreach (DropItemProperty item in this._dropedItems)
		{
			if (item.dropType == DropedType.Equip)
			{
				continue;
			}
			
			this._tmpUntreatedItemList.Add(new UntreatedItemListMacro((int)item.dropSourceType, item.item.ItemId));
		}
	    
		return this._tmpUntreatedItemList.ToArray();
	}

	public int[] GetUntreatedDropedEquipments()
	{
        List<int> ids = new List<int>();
		foreach (DropItemProperty item in this._dropedItems)
		{
			if (item.dropType != DropedType.Equip)
			{
			    continue;
			}
			if (item.equipmentInfo != null)
			{
			    ids.Add(item.equipmentInfo.EquipId);
			}
		}
        return ids.ToArray();
	}

	public List<DropItemProperty> GetDropedItems()
	{
		return this._dropedItems;
	}


	/// <summary>
	/// Holds the drops that have fallen in this battle. Its entries are the same objects as in
	/// _canDropItemPropertys.
	/// </summary>
	private readonly List<DropItemProperty> _battleDropedItems = new List<DropItemProperty>();

	public void CheckBattleDrop(BuildingBase building)
	{
		// If a drop for this building already fell, nothing happens, so each building drops only
		// once. Otherwise every candidate with a matching uid is dropped and recorded.
		var itemProperty = this._battleDropedItems.Find(t => t.belongBuildingUid == building.id);
		if (itemProperty == null)
		{
			foreach (DropItemProperty i in this._canDropItemPropertys)
			{
				if (i.belongBuildingUid == building.id)
				{
					itemProperty = i;
					itemProperty.Drop(building);
					this._battleDropedItems.Add(itemProperty);
				}
			}
        }
	}
	
	public List<DropItemProperty> GetBattleDropItems()
	{
		return this._battleDropedItems;
	}

	public void Run(float dt)
	{
		for(int i=0; i<this._battleDropedItems.Count; i++)
		{
			this._battleDropedItems[i].Run(dt);
		}
	}

	public void Clean()
	{
		// Each battle drop is reset to Empty before the lists are emptied. The candidate list is
		// kept, so its entries can drop again.
		for(int i=0; i<this._battleDropedItems.Count; i++)
		{
			this._battleDropedItems[i].Clean();
		}	
	    
		this._battleDropedItems.Clear();
		this._dropedItems.Clear();
	}


}

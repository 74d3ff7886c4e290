using UnityEngine;
using System.Collections.Generic;

namespace AutoGenerate.DbClass{	
	/// <summary>
	/// Store for db_Coef rows. Rows stay in the order they were added, and lookups match on ID.
	/// </summary>
	public class db_Coef_manager : db_manager_base
	{
		private readonly List<db_Coef> _db_CoefList = new List<db_Coef>();
		public db_Coef_manager()  {}
		/// <summary>
		/// The row must be a db_Coef. The "as" cast turns any other type into null, and that null
		/// is still added to the list. A null entry then throws a NullReferenceException the first
		/// time GeDbByKey reads its key.
		/// </summary>
		public override void AddDbData(db_base data)
		{
			_db_CoefList.Add(data as db_Coef);
		}
		/// <summary>
		/// Returns the live list itself, not a copy. Adding to it or removing from it changes what
		/// GeDbByKey can find.
		/// </summary>
		public List<db_Coef> GetDataList()
		{
			return _db_CoefList;
		}
		/// <summary>
		/// This is a linear scan, and the first row whose key matches wins. If two rows share a
		/// key, the later one can never be returned. An empty list or no match gives null, so
		/// callers must check before casting.
		/// </summary>
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_Coef entry in _db_CoefList)
			{
				// int.Equals(object) is true only when the key is a boxed int with the same value.
				// A boxed long 5 or a boxed enum never matches an ID of 5.
				if (entry.ID.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// One dialog step. Its key is ActionType, the same key column that several other action tables
	/// use.
	/// </summary>
	public class db_DialogAction : db_base{
		public int ActionType; //CS int; row type:Int                  
		public AutoGenerate.Type.DialogHeadType DialogHead; //CS enum; row type:Int Enum_Type:DialogHeadType                     
		public AutoGenerate.Type.AnchorPoint DialogHeadPostion; //CS enum; row type:Int Enum_Type:AnchorPoint                     
		public AutoGenerate.Type.TextBoxType DialogTextBoxType; //CS enum; row type:Int Enum_Type:TextBoxType                     
		public AutoGenerate.Type.TextBoxSize DialogTextBoxSize; //CS enum; row type:Int Enum_Type:TextBoxSize                     
		public AutoGenerate.Type.AnchorPoint TextBoxPostion; //CS enum; row type:Int Enum_Type:AnchorPoint                     
		public string[] DialogTextID; //CS string[]; row type:String                  
		public string[] ShowHeads; //CS string[]; row type:String                  
	}
	public class db_DialogAction_manager : db_manager_base
	{
		private readonly List<db_DialogAction> _db_DialogActionList = new List<db_DialogAction>();
		public db_DialogAction_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_DialogActionList.Add(data as db_DialogAction);
		}
		public List<db_DialogAction> GetDataList()
		{
			return _db_DialogActionList;
		}
		/// <summary>
		/// The key must be a boxed int. Rows are searched in the order they were added, and null is
		/// returned when nothing matches.
		/// </summary>
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_DialogAction entry in _db_DialogActionList)
			{
				if (entry.ActionType.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// One event row, looked up by EventID.
	/// </summary>
	public class db_Event : db_base{
		public int EventID; //CS int; row type:Int                  
		public AutoGenerate.Type.EventStartCondition EventStart; //CS enum; row type:Int Enum_Type:EventStartCondition                     
		public string ConditionID; //CS string; row type:String                  
		public int StartNextEvent; //CS int; row type:Int                  
		public int EventStartActionID; //CS int; row type:Int                  
	}
	public class db_Event_manager : db_manager_base
	{
		private readonly List<db_Event> _db_EventList = new List<db_Event>();
		public db_Event_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_EventList.Add(data as db_Event);
		}
		public List<db_Event> GetDataList()
		{
			return _db_EventList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			// EventID is an int, so a key of any other boxed type, such as long or an enum, never
			// matches and the method returns null.
			foreach (db_Event entry in _db_EventList)
			{
				if (entry.EventID.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Starting troops for an action. The scalar and array columns are stored exactly as the row
	/// supplies them. Nothing here checks that TroopsType, TroopsLV and TroopsNumber have the same
	/// length.
	/// </summary>
	public class db_InitTroops : db_base{
		public int ActionType; //CS int; row type:Int                  
		public string[] TroopsType; //CS string[]; row type:String                  
		public int[] TroopsLV; //CS int[]; row type:Int                  
		public int[] TroopsNumber; //CS int[]; row type:Int                  
		public AutoGenerate.Type.HeroName HeroType; //CS enum; row type:Int Enum_Type:HeroName                     
		public int HeroLV; //CS int; row type:Int                  
		public int[] HeroSkillsNumber; //CS int[]; row type:Int                  
	}
	public class db_InitTroops_manager : db_manager_base
	{
		private readonly List<db_InitTroops> _db_InitTroopsList = new List<db_InitTroops>();
		public db_InitTroops_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_InitTroopsList.Add(data as db_InitTroops);
		}
		public List<db_InitTroops> GetDataList()
		{
			return _db_InitTroopsList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_InitTroops entry in _db_InitTroopsList)
			{
				if (entry.ActionType.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Fame coefficient row, looked up by its int ID.
	/// </summary>
	public class db_KFame : db_base{
		public int ID; //CS int; row type:Int                  
		public float PlayerFameForK; //CS float; row type:Float                 
		public float KFame; //CS float; row type:Float                 
	}
	public class db_KFame_manager : db_manager_base
	{
		private readonly List<db_KFame> _db_KFameList = new List<db_KFame>();
		public db_KFame_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_KFameList.Add(data as db_KFame);
		}
		public List<db_KFame> GetDataList()
		{
			return _db_KFameList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_KFame entry in _db_KFameList)
			{
				if (entry.ID.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// An action row that holds a running state, a finish condition and a list of prohibited
	/// actions, looked up by ActionType.
	/// </summary>
	public class db_LoosenAction : db_base{
		public int ActionType; //CS int; row type:Int                  
		public AutoGenerate.Type.GameRuningStateType GameRuningState; //CS enum; row type:Int Enum_Type:GameRuningStateType                     
		public AutoGenerate.Type.FinishConditionType FinishCondition; //CS enum; row type:Int Enum_Type:FinishConditionType                     
		public string[] ProhibitAction; //CS string[]; row type:String                  
	}
	public class db_LoosenAction_manager : db_manager_base
	{
		private readonly List<db_LoosenAction> _db_LoosenActionList = new List<db_LoosenAction>();
		public db_LoosenAction_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_LoosenActionList.Add(data as db_LoosenAction);
		}
		public List<db_LoosenAction> GetDataList()
		{
			return _db_LoosenActionList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_LoosenAction entry in _db_LoosenActionList)
			{
				if (entry.ActionType.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Loot coefficients for each building. The key is the BuildingType enum, not an int.
	/// </summary>
	public class db_LootCoef : db_base{
		public AutoGenerate.Type.BuildingType BuildingType; //CS enum; row type:Int Enum_Type:BuildingType                     
		public float PercentagePreserve; //CS float; row type:Float                 
		public int ResourceCeiling; //CS int; row type:Int                  
	}
	public class db_LootCoef_manager : db_manager_base
	{
		private readonly List<db_LootCoef> _db_LootCoefList = new List<db_LootCoef>();
		public db_LootCoef_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_LootCoefList.Add(data as db_LootCoef);
		}
		public List<db_LootCoef> GetDataList()
		{
			return _db_LootCoefList;
		}
		/// <summary>
		/// The key must be a boxed AutoGenerate.Type.BuildingType. Enum.Equals also compares the
		/// type, so passing the underlying int, such as (object)3, never matches. Cast it first,
		/// for example (BuildingType)3.
		/// </summary>
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_LootCoef entry in _db_LootCoefList)
			{
				if (entry.BuildingType.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Loot multiplier for each base-level difference. The lookup goes by ID, not by DiffBaseLV.
	/// </summary>
	public class db_LootMapMultiplier : db_base{
		public int ID; //CS int; row type:Int                  
		public int DiffBaseLV; //CS int; row type:Int                  
		public float Multiplier; //CS float; row type:Float                 
	}
	public class db_LootMapMultiplier_manager : db_manager_base
	{
		private readonly List<db_LootMapMultiplier> _db_LootMapMultiplierList = new List<db_LootMapMultiplier>();
		public db_LootMapMultiplier_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_LootMapMultiplierList.Add(data as db_LootMapMultiplier);
		}
		public List<db_LootMapMultiplier> GetDataList()
		{
			return _db_LootMapMultiplierList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_LootMapMultiplier entry in _db_LootMapMultiplierList)
			{
				if (entry.ID.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Fame window rules for matchmaking, looked up by int ID.
	/// </summary>
	public class db_MatchPlayers : db_base{
		public int ID; //CS int; row type:Int                  
		public float FameAttacker; //CS float; row type:Float                 
		public float FameFloor; //CS float; row type:Float                 
		public float FameCeiling; //CS float; row type:Float                 
	}
	public class db_MatchPlayers_manager : db_manager_base
	{
		private readonly List<db_MatchPlayers> _db_MatchPlayersList = new List<db_MatchPlayers>();
		public db_MatchPlayers_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_MatchPlayersList.Add(data as db_MatchPlayers);
		}
		public List<db_MatchPlayers> GetDataList()
		{
			return _db_MatchPlayersList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_MatchPlayers entry in _db_MatchPlayersList)
			{
				if (entry.ID.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Matchmaking and fame rule set, looked up by int ID. The AW_ and AD_ column groups are stored
	/// side by side and are read only by callers.
	/// </summary>
	public class db_MatchRules : db_base{
		public int ID; //CS int; row type:Int                  
		public float AW_BaseFameInitial; //CS float; row type:Float                 
		public float AW_BaseFameDelta; //CS float; row type:Float                 
		public float AW_LeftThreshold; //CS float; row type:Float                 
		public float AW_RightThresholdCoef; //CS float; row type:Float                 
		public float AW_PlayerFameInitial; //CS float; row type:Float                 
		public float AW_PlayerFameDelta; //CS float; row type:Float                 
		public float AW_FameDecreaseCoef; //CS float; row type:Float                 
		public float AD_BaseFameInitial; //CS float; row type:Float                 
		public float AD_BaseDelta; //CS float; row type:Float                 
		public float AD_LeftThreshold; //CS float; row type:Float                 
		public float AD_RightThresholdCoef; //CS float; row type:Float                 
		public float AD_PlayerFameInitial; //CS float; row type:Float                 
		public float AD_PlayerFameDelta; //CS float; row type:Float                 
		public float FameDDefeatCoef; //CS float; row type:Float                 
		public float FameDWinCoef; //CS float; row type:Float                 
	}
	public class db_MatchRules_manager : db_manager_base
	{
		private readonly List<db_MatchRules> _db_MatchRulesList = new List<db_MatchRules>();
		public db_MatchRules_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_MatchRulesList.Add(data as db_MatchRules);
		}
		public List<db_MatchRules> GetDataList()
		{
			return _db_MatchRulesList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_MatchRules entry in _db_MatchRulesList)
			{
				if (entry.ID.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// NPC troop placement step, keyed by ActionType. TroopsPutPostion is a float array whose
	/// length is not checked here.
	/// </summary>
	public class db_NPCAction : db_base{
		public int ActionType; //CS int; row type:Int                  
		public AutoGenerate.Type.TroopsStateType TroopsState; //CS enum; row type:Int Enum_Type:TroopsStateType                     
		public AutoGenerate.Type.TroopName NPCTroopName; //CS enum; row type:Int Enum_Type:TroopName                     
		public int TroopsNumber; //CS int; row type:Int                  
		public float[] TroopsPutPostion; //CS float[]; row type:Float                 
		public int TroopsPutVelocity; //CS int; row type:Int                  
		public bool AtOnceNext; //CS bool; row type:Bool                 
	}
	public class db_NPCAction_manager : db_manager_base
	{
		private readonly List<db_NPCAction> _db_NPCActionList = new List<db_NPCAction>();
		public db_NPCAction_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_NPCActionList.Add(data as db_NPCAction);
		}
		public List<db_NPCAction> GetDataList()
		{
			return _db_NPCActionList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_NPCAction entry in _db_NPCActionList)
			{
				if (entry.ActionType.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Tutorial operation step, keyed by ActionType. The float array columns for camera, tip and
	/// building positions are passed through unchecked.
	/// </summary>
	public class db_OperationAction : db_base{
		public int ActionType; //CS int; row type:Int                  
		public AutoGenerate.Type.GameRuningStateType GameRuningState; //CS enum; row type:Int Enum_Type:GameRuningStateType                     
		public AutoGenerate.Type.TipButtonType TipButton; //CS enum; row type:Int Enum_Type:TipButtonType                     
		public AutoGenerate.Type.ArrowType TipArrowType; //CS enum; row type:Int Enum_Type:ArrowType                     
		public AutoGenerate.Type.AnchorPoint TipArrowPostion; //CS enum; row type:Int Enum_Type:AnchorPoint                     
		public bool IsContainCamera; //CS bool; row type:Bool                 
		public float[] CameraLookPostion; //CS float[]; row type:Float                 
		public float CameraSale; //CS float; row type:Float                 
		public float[] TipPostion; //CS float[]; row type:Float                 
		public AutoGenerate.Type.CompleteConditionsType CompleteConditions; //CS enum; row type:Int Enum_Type:CompleteConditionsType                     
		public int ConditionsNumber; //CS int; row type:Int                  
		public float[] BuildingCreatPos; //CS float[]; row type:Float                 
		public float DelayTimeNumber; //CS float; row type:Float                 
	}
	public class db_OperationAction_manager : db_manager_base
	{
		private readonly List<db_OperationAction> _db_OperationActionList = new List<db_OperationAction>();
		public db_OperationAction_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_OperationActionList.Add(data as db_OperationAction);
		}
		public List<db_OperationAction> GetDataList()
		{
			return _db_OperationActionList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_OperationAction entry in _db_OperationActionList)
			{
				if (entry.ActionType.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Reward given by an action, keyed by ActionType.
	/// </summary>
	public class db_RewardsAction : db_base{
		public int ActionType; //CS int; row type:Int                  
		public AutoGenerate.Type.RewardType RewardActionType; //CS enum; row type:Int Enum_Type:RewardType                     
		public AutoGenerate.Type.EquipName EquipmentName; //CS enum; row type:Int Enum_Type:EquipName                     
		public int RewardNumber; //CS int; row type:Int                  
	}
	public class db_RewardsAction_manager : db_manager_base
	{
		private readonly List<db_RewardsAction> _db_RewardsActionList = new List<db_RewardsAction>();
		public db_RewardsAction_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_RewardsActionList.Add(data as db_RewardsAction);
		}
		public List<db_RewardsAction> GetDataList()
		{
			return _db_RewardsActionList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_RewardsAction entry in _db_RewardsActionList)
			{
				if (entry.ActionType.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Role property row. The key field is spelled Id rather than ID, and it is still an int.
	/// </summary>
	public class db_RoleProperty : db_base{
		public int Id; //CS int; row type:Int                  
		public int InventoryMin; //CS int; row type:Int                  
		public int InventoryMax; //CS int; row type:Int                  
		public int PVPSearchCostInitial; //CS int; row type:Int                  
		public int PVPSearchCostDelta; //CS int; row type:Int                  
		public float ExpRatioHeroYield; //CS float; row type:Float                 
		public float ExpRatioSoldierYield; //CS float; row type:Float                 
	}
	public class db_RoleProperty_manager : db_manager_base
	{
		private readonly List<db_RoleProperty> _db_RolePropertyList = new List<db_RoleProperty>();
		public db_RoleProperty_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_RolePropertyList.Add(data as db_RoleProperty);
		}
		public List<db_RoleProperty> GetDataList()
		{
			return _db_RolePropertyList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_RoleProperty entry in _db_RolePropertyList)
			{
				if (entry.Id.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Token exchange coefficients, keyed by the TokenExchangeType enum.
	/// </summary>
	public class db_TokenExchange : db_base{
		public AutoGenerate.Type.TokenExchangeType TokenExchangeType; //CS enum; row type:Int Enum_Type:TokenExchangeType                     
		public float CoefInitial; //CS float; row type:Float                 
		public float CoefDelta; //CS float; row type:Float                 
		public float CoefThreshold; //CS float; row type:Float                 
	}
	public class db_TokenExchange_manager : db_manager_base
	{
		private readonly List<db_TokenExchange> _db_TokenExchangeList = new List<db_TokenExchange>();
		public db_TokenExchange_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_TokenExchangeList.Add(data as db_TokenExchange);
		}
		public List<db_TokenExchange> GetDataList()
		{
			return _db_TokenExchangeList;
		}
		/// <summary>
		/// The key must be a boxed TokenExchangeType. A boxed int with the same numeric value does
		/// not match, because Enum.Equals checks the type.
		/// </summary>
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_TokenExchange entry in _db_TokenExchangeList)
			{
				if (entry.TokenExchangeType.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Token exchange rates, looked up by int ID.
	/// </summary>
	public class db_TokenExchangeRMB : db_base{
		public int ID; //CS int; row type:Int                  
		public float CrystalPoint; //CS float; row type:Float                 
		public float RMBPoint; //CS float; row type:Float                 
		public float CrystalReturnPoint; //CS float; row type:Float                 
		public float VipPointReturnPoint; //CS float; row type:Float                 
	}
	public class db_TokenExchangeRMB_manager : db_manager_base
	{
		private readonly List<db_TokenExchangeRMB> _db_TokenExchangeRMBList = new List<db_TokenExchangeRMB>();
		public db_TokenExchangeRMB_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_TokenExchangeRMBList.Add(data as db_TokenExchangeRMB);
		}
		public List<db_TokenExchangeRMB> GetDataList()
		{
			return _db_TokenExchangeRMBList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_TokenExchangeRMB entry in _db_TokenExchangeRMBList)
			{
				if (entry.ID.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Cost to expand the inventory, looked up by int ID.
	/// </summary>
	public class db_TokenExpandInventory : db_base{
		public int ID; //CS int; row type:Int                  
		public int ExpandTokenCost; //CS int; row type:Int                  
	}
	public class db_TokenExpandInventory_manager : db_manager_base
	{
		private readonly List<db_TokenExpandInventory> _db_TokenExpandInventoryList = new List<db_TokenExpandInventory>();
		public db_TokenExpandInventory_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_TokenExpandInventoryList.Add(data as db_TokenExpandInventory);
		}
		public List<db_TokenExpandInventory> GetDataList()
		{
			return _db_TokenExpandInventoryList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_TokenExpandInventory entry in _db_TokenExpandInventoryList)
			{
				if (entry.ID.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Achievement definition. Its Id is the AchievementType enum, not an int.
	/// </summary>
	public class db_achievement_define : db_base{
		public AutoGenerate.Type.AchievementType Id; //CS enum; row type:Int Enum_Type:AchievementType                     
		public int GroupId; //CS int; row type:Int                  
		public int PointValue; //CS int; row type:Int                  
		public AutoGenerate.Type.RewardType RewardType1; //CS enum; row type:Int Enum_Type:RewardType                     
		public int RewardNum1; //CS int; row type:Int                  
		public AutoGenerate.Type.RewardType RewardType2; //CS enum; row type:Int Enum_Type:RewardType                     
		public int RewardNum2; //CS int; row type:Int                  
		public AutoGenerate.Type.TriggerType TriggerType; //CS enum; row type:Int Enum_Type:TriggerType                     
		public string RequirementType; //CS string; row type:String                  
		public AutoGenerate.Type.CompareType CompareType; //CS enum; row type:Int Enum_Type:CompareType                     
		public int CompareValue; //CS int; row type:Int                  
		public int UnlockTitleId; //CS int; row type:Int                  
	}
	public class db_achievement_define_manager : db_manager_base
	{
		private readonly List<db_achievement_define> _db_achievement_defineList = new List<db_achievement_define>();
		public db_achievement_define_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_achievement_defineList.Add(data as db_achievement_define);
		}
		public List<db_achievement_define> GetDataList()
		{
			return _db_achievement_defineList;
		}
		/// <summary>
		/// The key must be a boxed AchievementType. An int key always gives null, even when its
		/// numeric value equals the enum value.
		/// </summary>
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_achievement_define entry in _db_achievement_defineList)
			{
				if (entry.Id.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Activity quest target, looked up by int Id.
	/// </summary>
	public class db_activityQuestTarget_define : db_base{
		public int Id; //CS int; row type:Int                  
		public AutoGenerate.Type.QuestTriggerType QuestTriggerType; //CS enum; row type:Int Enum_Type:QuestTriggerType                     
		public string Target; //CS string; row type:String                  
		public int TargetNum; //CS int; row type:Int                  
	}
	public class db_activityQuestTarget_define_manager : db_manager_base
	{
		private readonly List<db_activityQuestTarget_define> _db_activityQuestTarget_defineList = new List<db_activityQuestTarget_define>();
		public db_activityQuestTarget_define_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_activityQuestTarget_defineList.Add(data as db_activityQuestTarget_define);
		}
		public List<db_activityQuestTarget_define> GetDataList()
		{
			return _db_activityQuestTarget_defineList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_activityQuestTarget_define entry in _db_activityQuestTarget_defineList)
			{
				if (entry.Id.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Activity quest definition. Id is a long, unlike most tables here, and NextQuests holds long
	/// values to match.
	/// </summary>
	public class db_activityQuest_define : db_base{
		public long Id; //CS long; row type:Long                 
		public bool Activation; //CS bool; row type:Bool                 
		public AutoGenerate.Type.QuestSortType QuestSortType; //CS enum; row type:Int Enum_Type:QuestSortType                     
		public string StartTime; //CS string; row type:String                  
		public int PeriodTime; //CS int; row type:Int                  
		public int RepeatNum; //CS int; row type:Int                  
		public int MainBuildingLvLimitMin; //CS int; row type:Int                  
		public int MainBuildingLvLimitMax; //CS int; row type:Int                  
		public int[] Targets; //CS int[]; row type:Int                  
		public long[] NextQuests; //CS long[]; row type:Long                 
		public int BonusGold; //CS int; row type:Int                  
		public int BonusEnergy; //CS int; row type:Int                  
		public int BonusCrystal; //CS int; row type:Int                  
		public int[] BonusSoldierTypes; //CS int[]; row type:Int                  
		public int[] BonusSoldierNums; //CS int[]; row type:Int                  
		public string BonusItems; //CS string; row type:String                  
		public string TitleId; //CS string; row type:String                  
		public string DescriptionId; //CS string; row type:String                  
	}
	public class db_activityQuest_define_manager : db_manager_base
	{
		private readonly List<db_activityQuest_define> _db_activityQuest_defineList = new List<db_activityQuest_define>();
		public db_activityQuest_define_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_activityQuest_defineList.Add(data as db_activityQuest_define);
		}
		public List<db_activityQuest_define> GetDataList()
		{
			return _db_activityQuest_defineList;
		}
		/// <summary>
		/// The key must be a boxed long. Because long.Equals(object) rejects a boxed int, a literal
		/// such as 1001 finds nothing, while 1001L matches.
		/// </summary>
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_activityQuest_define entry in _db_activityQuest_defineList)
			{
				if (entry.Id.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Decoration definition, keyed by the AdorningType enum.
	/// </summary>
	public class db_adorning_defines : db_base{
		public AutoGenerate.Type.AdorningType AdorningType; //CS enum; row type:Int Enum_Type:AdorningType                     
		public int BuildingSize; //CS int; row type:Int                  
		public int BlockSize; //CS int; row type:Int                  
		public AutoGenerate.Type.CostType CostType; //CS enum; row type:Int Enum_Type:CostType                     
		public int Cost; //CS int; row type:Int                  
		public string TextID; //CS string; row type:String                  
		public int StoreOrder; //CS int; row type:Int                  
		public int Limit; //CS int; row type:Int                  
		public AutoGenerate.Type.BufType BuffType; //CS enum; row type:Int Enum_Type:BufType                     
		public float BuffNum; //CS float; row type:Float                 
	}
	public class db_adorning_defines_manager : db_manager_base
	{
		private readonly List<db_adorning_defines> _db_adorning_definesList = new List<db_adorning_defines>();
		public db_adorning_defines_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_adorning_definesList.Add(data as db_adorning_defines);
		}
		public List<db_adorning_defines> GetDataList()
		{
			return _db_adorning_definesList;
		}
		/// <summary>
		/// The key must be a boxed AdorningType. An int key never matches.
		/// </summary>
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_adorning_defines entry in _db_adorning_definesList)
			{
				if (entry.AdorningType.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Pet definition, keyed by the PetName enum.
	/// </summary>
	public class db_all_pet : db_base{
		public AutoGenerate.Type.PetName PetName; //CS enum; row type:Int Enum_Type:PetName                     
		public AutoGenerate.Type.TargetType SelfTargetType; //CS enum; row type:Int Enum_Type:TargetType                     
		public float Range; //CS float; row type:Float                 
		public AutoGenerate.Type.TargetType TargetType; //CS enum; row type:Int Enum_Type:TargetType                     
		public AutoGenerate.Type.DamageType DamageType; //CS enum; row type:Int Enum_Type:DamageType                     
		public AutoGenerate.Type.Favorite Favorite; //CS enum; row type:Int Enum_Type:Favorite                     
		public AutoGenerate.Type.BulletName BulletName; //CS enum; row type:Int Enum_Type:BulletName                     
		public int TargetValue; //CS int; row type:Int                  
		public AutoGenerate.Type.UnitScale PetUnitScale; //CS enum; row type:Int Enum_Type:UnitScale                     
		public float BeatBackRemove; //CS float; row type:Float                 
		public float BeatBackPauseTime; //CS float; row type:Float                 
		public float FavoriteAdvantage; //CS float; row type:Float                 
		public float SizeAdjust; //CS float; row type:Float                 
	}
	public class db_all_pet_manager : db_manager_base
	{
		private readonly List<db_all_pet> _db_all_petList = new List<db_all_pet>();
		public db_all_pet_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_all_petList.Add(data as db_all_pet);
		}
		public List<db_all_pet> GetDataList()
		{
			return _db_all_petList;
		}
		/// <summary>
		/// The key must be a boxed PetName. An int key never matches.
		/// </summary>
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_all_pet entry in _db_all_petList)
			{
				if (entry.PetName.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Alliance center stats for each level. The key is Level, so the lookup is one row per level
	/// number.
	/// </summary>
	public class db_alliance_center : db_base{
		public int Level; //CS int; row type:Int                  
		public int Hitpoints; //CS int; row type:Int                  
		public int UpgradingCostGold; //CS int; row type:Int                  
		public int UpgradingTime; //CS int; row type:Int                  
		public int MainBuildingLv; //CS int; row type:Int                  
		public int GoldCapacity; //CS int; row type:Int                  
		public int ManaCapacity; //CS int; row type:Int                  
		public int TroopCapacity; //CS int; row type:Int                  
		public int Exp; //CS int; row type:Int                  
	}
	public class db_alliance_center_manager : db_manager_base
	{
		private readonly List<db_alliance_center> _db_alliance_centerList = new List<db_alliance_center>();
		public db_alliance_center_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_alliance_centerList.Add(data as db_alliance_center);
		}
		public List<db_alliance_center> GetDataList()
		{
			return _db_alliance_centerList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_alliance_center entry in _db_alliance_centerList)
			{
				if (entry.Level.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Visual scale and offset for each alliance center level, looked up by Level.
	/// </summary>
	public class db_alliance_centerSize : db_base{
		public int Level; //CS int; row type:Int                  
		public float ScaleX; //CS float; row type:Float                 
		public float ScaleY; //CS float; row type:Float                 
		public float ShadowScaleX; //CS float; row type:Float                 
		public float ShadowScaleY; //CS float; row type:Float                 
		public float ShadowPosX; //CS float; row type:Float                 
		public float ShadowPosY; //CS float; row type:Float                 
		public float ShadowPosZ; //CS float; row type:Float                 
		public float PosX; //CS float; row type:Float                 
		public float PosY; //CS float; row type:Float                 
		public float PosZ; //CS float; row type:Float                 
	}
	public class db_alliance_centerSize_manager : db_manager_base
	{
		private readonly List<db_alliance_centerSize> _db_alliance_centerSizeList = new List<db_alliance_centerSize>();
		public db_alliance_centerSize_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_alliance_centerSizeList.Add(data as db_alliance_centerSize);
		}
		public List<db_alliance_centerSize> GetDataList()
		{
			return _db_alliance_centerSizeList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_alliance_centerSize entry in _db_alliance_centerSizeList)
			{
				if (entry.Level.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Arena stats for each level, looked up by Level.
	/// </summary>
	public class db_arena : db_base{
		public int Level; //CS int; row type:Int                  
		public int Hitpoints; //CS int; row type:Int                  
		public int UpgradingCostMana; //CS int; row type:Int                  
		public int UpgradingTime; //CS int; row type:Int                  
		public int MainBuildingLv; //CS int; row type:Int                  
		public int Exp; //CS int; row type:Int                  
		public int Capacity; //CS int; row type:Int                  
	}
	public class db_arena_manager : db_manager_base
	{
		private readonly List<db_arena> _db_arenaList = new List<db_arena>();
		public db_arena_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_arenaList.Add(data as db_arena);
		}
		public List<db_arena> GetDataList()
		{
			return _db_arenaList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_arena entry in _db_arenaList)
			{
				if (entry.Level.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Visual scale and offset for each arena level, looked up by Level.
	/// </summary>
	public class db_arenaSize : db_base{
		public int Level; //CS int; row type:Int                  
		public float ScaleX; //CS float; row type:Float                 
		public float ScaleY; //CS float; row type:Float                 
		public float ShadowScaleX; //CS float; row type:Float                 
		public float ShadowScaleY; //CS float; row type:Float                 
		public float ShadowPosX; //CS float; row type:Float                 
		public float ShadowPosY; //CS float; row type:Float                 
		public float ShadowPosZ; //CS float; row type:Float                 
		public float PosX; //CS float; row type:Float                 
		public float PosY; //CS float; row type:Float                 
		public float PosZ; //CS float; row type:Float                 
	}
	public class db_arenaSize_manager : db_manager_base
	{
		private readonly List<db_arenaSize> _db_arenaSizeList = new List<db_arenaSize>();
		public db_arenaSize_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_arenaSizeList.Add(data as db_arenaSize);
		}
		public List<db_arenaSize> GetDataList()
		{
			return _db_arenaSizeList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_arenaSize entry in _db_arenaSizeList)
			{
				if (entry.Level.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Auto shield row. The first column, DamagePercent, is a float and serves as the key.
	/// </summary>
	public class db_auto_shield : db_base{
		public float DamagePercent; //CS float; row type:Float                 
		public float Length; //CS float; row type:Float                 
	}
	public class db_auto_shield_manager : db_manager_base
	{
		private readonly List<db_auto_shield> _db_auto_shieldList = new List<db_auto_shield>();
		public db_auto_shield_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_auto_shieldList.Add(data as db_auto_shield);
		}
		public List<db_auto_shield> GetDataList()
		{
			return _db_auto_shieldList;
		}
		/// <summary>
		/// The key must be a boxed float, and it matches only on exact bit equality. A boxed double
		/// 0.5 never matches, and a float such as 0.1f read back from a computed value may differ
		/// in its last bit and so find nothing.
		/// </summary>
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_auto_shield entry in _db_auto_shieldList)
			{
				if (entry.DamagePercent.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Barracks stats for each level, looked up by Level.
	/// </summary>
	public class db_barracks : db_base{
		public int Level; //CS int; row type:Int                  
		public int Hitpoints; //CS int; row type:Int                  
		public int UpgradingCostMana; //CS int; row type:Int                  
		public int UpgradingTime; //CS int; row type:Int                  
		public int QueueLength; //CS int; row type:Int                  
		public int MainBuildingLv; //CS int; row type:Int                  
		public int Exp; //CS int; row type:Int                  
	}
	public class db_barracks_manager : db_manager_base
	{
		private readonly List<db_barracks> _db_barracksList = new List<db_barracks>();
		public db_barracks_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_barracksList.Add(data as db_barracks);
		}
		public List<db_barracks> GetDataList()
		{
			return _db_barracksList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_barracks entry in _db_barracksList)
			{
				if (entry.Level.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Visual scale and offset for each barracks level, looked up by Level.
	/// </summary>
	public class db_barracksSize : db_base{
		public int Level; //CS int; row type:Int                  
		public float ScaleX; //CS float; row type:Float                 
		public float ScaleY; //CS float; row type:Float                 
		public float ShadowScaleX; //CS float; row type:Float                 
		public float ShadowScaleY; //CS float; row type:Float                 
		public float ShadowPosX; //CS float; row type:Float                 
		public float ShadowPosY; //CS float; row type:Float                 
		public float ShadowPosZ; //CS float; row type:Float                 
		public float PosX; //CS float; row type:Float                 
		public float PosY; //CS float; row type:Float                 
		public float PosZ; //CS float; row type:Float                 
	}
	public class db_barracksSize_manager : db_manager_base
	{
		private readonly List<db_barracksSize> _db_barracksSizeList = new List<db_barracksSize>();
		public db_barracksSize_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_barracksSizeList.Add(data as db_barracksSize);
		}
		public List<db_barracksSize> GetDataList()
		{
			return _db_barracksSizeList;
		}
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_barracksSize entry in _db_barracksSizeList)
			{
				if (entry.Level.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Building definition, keyed by the BuildingType enum. LootCoef uses the same enum as its key.
	/// </summary>
	public class db_building_defines : db_base{
		public AutoGenerate.Type.BuildingType BuildingType; //CS enum; row type:Int Enum_Type:BuildingType                     
		public AutoGenerate.Type.BuildingSort Sort; //CS enum; row type:Int Enum_Type:BuildingSort                     
		public int BuildSize; //CS int; row type:Int                  
		public int BlockSize; //CS int; row type:Int                  
		public string AnimationBaseName; //CS string; row type:String                  
		public int RepairSpeed; //CS int; row type:Int                  
		public AutoGenerate.Type.Favorite Target; //CS enum; row type:Int Enum_Type:Favorite                     
		public AutoGenerate.Type.BulletName BulletName; //CS enum; row type:Int Enum_Type:BulletName                     
		public int BuildingCost; //CS int; row type:Int                  
		public AutoGenerate.Type.CostType CostType; //CS enum; row type:Int Enum_Type:CostType                     
		public int BuildingTime; //CS int; row type:Int                  
		public int StoreOrder; //CS int; row type:Int                  
		public int RuneSlotCount; //CS int; row type:Int                  
	}
	public class db_building_defines_manager : db_manager_base
	{
		private readonly List<db_building_defines> _db_building_definesList = new List<db_building_defines>();
		public db_building_defines_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_building_definesList.Add(data as db_building_defines);
		}
		public List<db_building_defines> GetDataList()
		{
			return _db_building_definesList;
		}
		/// <summary>
		/// The key must be a boxed BuildingType. An int key never matches.
		/// </summary>
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_building_defines entry in _db_building_definesList)
			{
				if (entry.BuildingType.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Bullet settings, keyed by the BulletName enum. The BulletName columns in the pet and
	/// building tables use this same enum.
	/// </summary>
	public class db_bullet_settings : db_base{
		public AutoGenerate.Type.BulletName BulletName; //CS enum; row type:Int Enum_Type:BulletName                     
		public float BulletSpeed; //CS float; row type:Float                 
		public float AirResistance; //CS float; row type:Float                 
		public AutoGenerate.Type.BulletType BulletType; //CS enum; row type:Int Enum_Type:BulletType                     
	}
	public class db_bullet_settings_manager : db_manager_base
	{
		private readonly List<db_bullet_settings> _db_bullet_settingsList = new List<db_bullet_settings>();
		public db_bullet_settings_manager()  {}
		public override void AddDbData(db_base data)
		{
			_db_bullet_settingsList.Add(data as db_bullet_settings);
		}
		public List<db_bullet_settings> GetDataList()
		{
			return _db_bullet_settingsList;
		}
		/// <summary>
		/// The key must be a boxed BulletName. An int key never matches.
		/// </summary>
		public override db_base GeDbByKey(System.Object key)
		{
			foreach (db_bullet_settings entry in _db_bullet_settingsList)
			{
				if (entry.BulletName.Equals(key))
					return entry;
			}
			return null;
		}
	}

	/// <summary>
	/// Camp stats for each level. It has the same Level column as the other per-level building
	/// tables.
	/// </summary>
	public class db_camp : db_base{
		public int Level; //CS int; row type:Int                  
		public int Hitpoints; //CS int; row type:Int                  
		public int UpgradingCostMana; //CS int; row type:Int                  
		public int UpgradingTime; //CS int; row type:Int                  
		public int TroopCapacity; //CS int; row type:Int                  
		public int MainBuildingLv; //CS int; row type:Int                  
		public int Exp; //CS int; row type:Int                  
	}
}

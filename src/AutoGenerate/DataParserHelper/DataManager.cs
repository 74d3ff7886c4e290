/*
 * Holds one object per configuration table, 140 in all, and drives them as a group through
 * filling, generation, saving and loading. The constructor creates every table and gives each one
 * a reference back to this manager. Each Fill method hands one list of db_base rows to exactly one
 * table. WriteProperties, SaveToStream and LoadFromStream then visit every table in
 * field-declaration order. Because SaveToStream and LoadFromStream pass one MemoryStream through
 * all 140 tables in turn, the two call sequences must stay identical so that each table meets its
 * own bytes. Nothing here resets the stream, checks that a table was filled, or validates row
 * lists, so those duties fall on the caller and on the tables themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using AutoGenerate.DbClass;

namespace AutoGenerate.DataParserHelper
{
    /// <summary>
    /// Every table is exposed as a public instance field rather than a property, so field-based
    /// serializers and all callers reach the table objects directly. No accessor layer sits in
    /// between, which means any code holding the manager can also replace a table reference.
    /// </summary>
    [Serializable]
    public class DataManager
    { 
        /// <summary>
        /// This field order is the master order for the whole class. The constructor, the Fill
        /// region, WriteProperties, SaveToStream and LoadFromStream each list the same 140 tables
        /// in exactly this sequence. When adding a table, give it a field, a constructor line, a
        /// Fill method and one entry in each of the three Gen methods. In SaveToStream and
        /// LoadFromStream its position is part of the stream layout.
        /// </summary>
        public AchievementDefineData AchievementDefineData;
        public AdorningDefinesData AdorningDefinesData;
        public BuildingDefinesData BuildingDefinesData;
        /// <summary>
        /// The building property tables run from here to ArenaPropertyData, 27 kinds in all. Each
        /// kind has its own type, so even two buildings with identically shaped data need separate
        /// fields, separate Fill methods and separate entries in every list below.
        /// </summary>
        public MainBuildingPropertyData MainBuildingPropertyData;
        public ResearchCenterPropertyData ResearchCenterPropertyData;
        public AllianceCenterPropertyData AllianceCenterPropertyData;
        public MapCenterPropertyData MapCenterPropertyData;
        public GoldMinePropertyData GoldMinePropertyData;
        public ManaSourcePropertyData ManaSourcePropertyData;
        public GoldStoragePropertyData GoldStoragePropertyData;
        public ManaStoragePropertyData ManaStoragePropertyData;
        public BarracksPropertyData BarracksPropertyData;
        public CampPropertyData CampPropertyData;
        public ShrinePropertyData ShrinePropertyData;
        public SpellCastPropertyData SpellCastPropertyData;
        /// <summary>
        /// WallPropertyData has no matching size table in the size block further down, and neither
        /// do the four trap tables that follow. This is why the size block holds 22 entries against
        /// the 27 property tables here.
        /// </summary>
        public WallPropertyData WallPropertyData;
        /// <summary>
        /// Tower1 to Tower7 are seven distinct types, not an indexed collection. Adding an eighth
        /// tower therefore takes a new type, two fields (property and size), two constructor lines,
        /// two Fill methods and six Gen entries. The Save and Load entries must sit at matching
        /// positions.
        /// </summary>
        public Tower1PropertyData Tower1PropertyData;
        public Tower2PropertyData Tower2PropertyData;
        public Tower3PropertyData Tower3PropertyData;
        public Tower4PropertyData Tower4PropertyData;
        public Tower5PropertyData Tower5PropertyData;
        public Tower6PropertyData Tower6PropertyData;
        public Tower7PropertyData Tower7PropertyData;
        public TrapPropertyData TrapPropertyData;
        public HeavyTrapPropertyData HeavyTrapPropertyData;
        public FogTrapPropertyData FogTrapPropertyData;
        public FrostTrapPropertyData FrostTrapPropertyData;
        public WorkerShackPropertyData WorkerShackPropertyData;
        public LuckyHousePropertyData LuckyHousePropertyData;
        public ArenaPropertyData ArenaPropertyData;
        /// <summary>
        /// The size tables follow the building property tables above one for one and in the same
        /// relative order, skipping Wall and the four traps. The pairing exists only by name:
        /// nothing in this class links a size table to its property table.
        /// </summary>
        public MainBuildingSizePropertyData MainBuildingSizePropertyData;
        public ResearchCenterSizePropertyData ResearchCenterSizePropertyData;
        public AllianceCenterSizePropertyData AllianceCenterSizePropertyData;
        public MapCenterSizePropertyData MapCenterSizePropertyData;
        public GoldMineSizePropertyData GoldMineSizePropertyData;
        public ManaSourceSizePropertyData ManaSourceSizePropertyData;
        public GoldStorageSizePropertyData GoldStorageSizePropertyData;
        public ManaStorageSizePropertyData ManaStorageSizePropertyData;
        public BarracksSizePropertyData BarracksSizePropertyData;
        public CampSizePropertyData CampSizePropertyData;
        public ShrineSizePropertyData ShrineSizePropertyData;
        public SpellCastSizePropertyData SpellCastSizePropertyData;
        public Tower1SizePropertyData Tower1SizePropertyData;
        public Tower2SizePropertyData Tower2SizePropertyData;
        public Tower3SizePropertyData Tower3SizePropertyData;
        public Tower4SizePropertyData Tower4SizePropertyData;
        public Tower5SizePropertyData Tower5SizePropertyData;
        public Tower6SizePropertyData Tower6SizePropertyData;
        public Tower7SizePropertyData Tower7SizePropertyData;
        public WorkerShackSizePropertyData WorkerShackSizePropertyData;
        public LuckyHouseSizePropertyData LuckyHouseSizePropertyData;
        public ArenaSizePropertyData ArenaSizePropertyData;
        /// <summary>
        /// Challenge, drop, equipment, match and fame tables begin here. The Fill methods for this
        /// block are named differently from the fields, for example
        /// Fill_db_ChallengeBaseConfig_Data, Fill_drop_rules_Data and Fill_db_KFame_Data. To find
        /// which method feeds a table, search for the field inside the Fill bodies rather than
        /// guessing from method names.
        /// </summary>
        public ChallengeBaseConfigPropertyData ChallengeBaseConfigPropertyData;
        public ChallengeSectionRulePropertyData ChallengeSectionRulePropertyData;
        public DropRulesData DropRulesData;
        public EquipPropertyData EquipPropertyData;
        public EquipSkillPlusData EquipSkillPlusData;
        public EquipDropRuleData EquipDropRuleData;
        public EquipDropSettingData EquipDropSettingData;
        public EquipQualitySettingData EquipQualitySettingData;
        public MatchRulesPropertyData MatchRulesPropertyData;
        public KFameSettingsData KFameSettingsData;
        public MFameSettingsData MFameSettingsData;
        public MBaseHeroSettingsData MBaseHeroSettingsData;
        public CoefSettingsData CoefSettingsData;
        public MatchPlayersSettingsData MatchPlayersSettingsData;
        public ChallengePlayersSettingsData ChallengePlayersSettingsData;
        public ChallengeFameSettingData ChallengeFameSettingData;
        public DestroyStarBonusSettingData DestroyStarBonusSettingData;
        /// <summary>
        /// The eight GameEventEditor tables are fed by Fill methods that drop the GameEventEditor
        /// prefix: Fill_db_Event_Data, Fill_db_Action_Data, Fill_db_DialogAction_Data and so on. A
        /// plain search for "Action" matches several of them.
        /// </summary>
        public GameEventEditorEventData GameEventEditorEventData;
        public GameEventEditorActionData GameEventEditorActionData;
        public GameEventEditorDialogActionData GameEventEditorDialogActionData;
        public GameEventEditorNPCActionData GameEventEditorNPCActionData;
        public GameEventEditorOperationActionData GameEventEditorOperationActionData;
        public GameEventEditorRewardsActionData GameEventEditorRewardsActionData;
        public GameEventEditorLoosenActionData GameEventEditorLoosenActionData;
        public GameEventEditorInitTroopsData GameEventEditorInitTroopsData;
        /// <summary>
        /// OptionHelpData is filled by Fill_help_Data. That method carries neither the db_ prefix
        /// nor the table's own name.
        /// </summary>
        public OptionHelpData OptionHelpData;
        /// <summary>
        /// The hero block is laid out as six groups of three, each a hero table followed by its two
        /// skill tables, 18 fields in all. The skill Fill methods name only the skill, so the
        /// owning hero is known only from which field the method feeds.
        /// </summary>
        public HeroSwordmanPropertyData HeroSwordmanPropertyData;
        public SwordmanSkillEnergyWavePropertyData SwordmanSkillEnergyWavePropertyData;
        public SwordmanSkillCommandPropertyData SwordmanSkillCommandPropertyData;
        public HeroPriestPropertyData HeroPriestPropertyData;
        public PriestSkillGuardianPropertyData PriestSkillGuardianPropertyData;
        public PriestSkillTeleportPropertyData PriestSkillTeleportPropertyData;
        public HeroMagePropertyData HeroMagePropertyData;
        public MageSkillFrostPropertyData MageSkillFrostPropertyData;
        public MageSkillBlizzardPropertyData MageSkillBlizzardPropertyData;
        public HeroNinjaPropertyData HeroNinjaPropertyData;
        public NinjaSkillWarpPropertyData NinjaSkillWarpPropertyData;
        public NinjaSkillRefractionPropertyData NinjaSkillRefractionPropertyData;
        public HeroHunterPropertyData HeroHunterPropertyData;
        public HunterSkillSummonPetPropertyData HunterSkillSummonPetPropertyData;
        public HunterSkillWildPropertyData HunterSkillWildPropertyData;
        public HeroWizzardPropertyData HeroWizzardPropertyData;
        public WizzardSkillWaterElementalPropertyData WizzardSkillWaterElementalPropertyData;
        public WizzardSkillIceArmorPropertyData WizzardSkillIceArmorPropertyData;
        /// <summary>
        /// AllHeroSettingsPropertyData comes after the six hero groups and is filled by
        /// Fill_db_hero_settings_Data. The shared pet and troop tables, by contrast, come before
        /// their individual tables, so blocks do not all share one layout.
        /// </summary>
        public AllHeroSettingsPropertyData AllHeroSettingsPropertyData;
        public IAPConfigData IAPConfigData;
        /// <summary>
        /// The five item tables are fed by Fill methods without the db_ prefix
        /// (Fill_item_property_Data, Fill_item_drop_rule_Data and so on). A search for
        /// "Fill_db_item" finds none of them.
        /// </summary>
        public ItemPropertyData ItemPropertyData;
        public ItemDropRuleData ItemDropRuleData;
        public ItemRarityIntervalData ItemRarityIntervalData;
        public ItemDropSettingData ItemDropSettingData;
        public ItemBagExpandData ItemBagExpandData;
        public ObstacleDefinesData ObstacleDefinesData;
        public PayPropsDefinesData PayPropsDefinesData;
        /// <summary>
        /// AllPetPropertyData precedes the two individual pet tables, and all three are filled by
        /// the Fill_db_all_pet, Fill_db_pet_boar and Fill_db_pet_water methods.
        /// </summary>
        public AllPetPropertyData AllPetPropertyData;
        public PetBoarPropertyData PetBoarPropertyData;
        public PetWaterPropertyData PetWaterPropertyData;
        /// <summary>
        /// These three tables are fed by methods whose keys differ from the field names:
        /// PlayerLevelInfoData by Fill_db_playerLevelData_Data, PlayerTitleBaseData by
        /// Fill_db_title_Data, and PVEConfigsData by Fill_db_pve_info_Data.
        /// </summary>
        public PlayerLevelInfoData PlayerLevelInfoData;
        public PlayerTitleBaseData PlayerTitleBaseData;
        public PVEConfigsData PVEConfigsData;
        /// <summary>
        /// The quest tables come in define and target pairs for common and for activity quests.
        /// Each of the four is a separate table with its own Fill method and stream slot.
        /// </summary>
        public CommonQuestDefineData CommonQuestDefineData;
        public CommonQuestTargetDefineData CommonQuestTargetDefineData;
        public ActivityQuestDefineData ActivityQuestDefineData;
        public ActivityQuestTargetDefineData ActivityQuestTargetDefineData;
        public RolePropertyData RolePropertyData;
        /// <summary>
        /// The rune tables, like the item tables, are filled by methods without the db_ prefix,
        /// such as Fill_rune_property_Data and Fill_rune_make_rule_Data.
        /// </summary>
        public RunePropertyData RunePropertyData;
        public RuneMakeRuleData RuneMakeRuleData;
        public RuneHeroSlotUnlockData RuneHeroSlotUnlockData;
        public RuneStoreItemData RuneStoreItemData;
        /// <summary>
        /// The method names reverse the word order of these two fields: ShieldShopConfigData is fed
        /// by Fill_db_shop_shield_Data and ShieldAutoConfigData by Fill_db_auto_shield_Data.
        /// </summary>
        public ShieldShopConfigData ShieldShopConfigData;
        public ShieldAutoConfigData ShieldAutoConfigData;
        /// <summary>
        /// BulletPropertyData is filled by Fill_db_bullet_settings_Data. The next five token and
        /// loot tables use the shorter keys TokenExchange, LootMapMultiplier, LootCoef,
        /// TokenExpandInventory and TokenExchangeRMB.
        /// </summary>
        public BulletPropertyData BulletPropertyData;
        public TokenExchangeRulesPropertyData TokenExchangeRulesPropertyData;
        public LootMapMultiplierPropertyData LootMapMultiplierPropertyData;
        public LootCoefPropertyData LootCoefPropertyData;
        public TokenExpandInventoryCapacityData TokenExpandInventoryCapacityData;
        public TokenExchangeRMBSettingsData TokenExchangeRMBSettingsData;
        /// <summary>
        /// AllTroopSettingsPropertyData comes first, followed by nine individual troop tables, each
        /// with a Fill_db_troop_&lt;key&gt;_Data method named after the lowercase troop key.
        /// </summary>
        public AllTroopSettingsPropertyData AllTroopSettingsPropertyData;
        public TroopFootmanPropertyData TroopFootmanPropertyData;
        public TroopSniperPropertyData TroopSniperPropertyData;
        public TroopGreedPropertyData TroopGreedPropertyData;
        public TroopGolemPropertyData TroopGolemPropertyData;
        public TroopBombPropertyData TroopBombPropertyData;
        public TroopTankPropertyData TroopTankPropertyData;
        public TroopAircraftPropertyData TroopAircraftPropertyData;
        public TroopDragonPropertyData TroopDragonPropertyData;
        public TroopWorkerPropertyData TroopWorkerPropertyData;
        /// <summary>
        /// The two Vip tables close every list. Because they are serialized last, a table appended
        /// after VipItemData in both Save and Load adds bytes only after theirs. A table inserted
        /// earlier shifts the start of every table behind it.
        /// </summary>
        public VipAffectContentData VipAffectContentData;
        public VipItemData VipItemData;
        
        /// <summary>
        /// Builds all 140 tables eagerly and passes this to each one as its manager reference, so
        /// no field is left null once construction completes. Fields are assigned one at a time in
        /// declaration order. While any table's constructor runs, every field below it is still
        /// null, so a table constructor that reached through the manager to a later table would
        /// find null there.
        /// </summary>
        public DataManager()
        {
            // AchievementDefineData is created first, and at that moment every other table field
            // on this manager is still null.
            AchievementDefineData = new AchievementDefineData(this);
            AdorningDefinesData = new AdorningDefinesData(this);
            BuildingDefinesData = new BuildingDefinesData(this);
            MainBuildingPropertyData = new MainBuildingPropertyData(this);
            ResearchCenterPropertyData = new ResearchCenterPropertyData(this);
            AllianceCenterPropertyData = new AllianceCenterPropertyData(this);
            MapCenterPropertyData = new MapCenterPropertyData(this);
            GoldMinePropertyData = new GoldMinePropertyData(this);
            ManaSourcePropertyData = new ManaSourcePropertyData(this);
            GoldStoragePropertyData = new GoldStoragePropertyData(this);
            ManaStoragePropertyData = new ManaStoragePropertyData(this);
            BarracksPropertyData = new BarracksPropertyData(this);
            CampPropertyData = new CampPropertyData(this);
            ShrinePropertyData = new ShrinePropertyData(this);
            SpellCastPropertyData = new SpellCastPropertyData(this);
            WallPropertyData = new WallPropertyData(this);
            Tower1PropertyData = new Tower1PropertyData(this);
            Tower2PropertyData = new Tower2PropertyData(this);
            Tower3PropertyData = new Tower3PropertyData(this);
            Tower4PropertyData = new Tower4PropertyData(this);
            Tower5PropertyData = new Tower5PropertyData(this);
            Tower6PropertyData = new Tower6PropertyData(this);
            Tower7PropertyData = new Tower7PropertyData(this);
            TrapPropertyData = new TrapPropertyData(this);
            HeavyTrapPropertyData = new HeavyTrapPropertyData(this);
            FogTrapPropertyData = new FogTrapPropertyData(this);
            FrostTrapPropertyData = new FrostTrapPropertyData(this);
            WorkerShackPropertyData = new WorkerShackPropertyData(this);
            LuckyHousePropertyData = new LuckyHousePropertyData(this);
            ArenaPropertyData = new ArenaPropertyData(this);
            // Size tables are constructed right after ArenaPropertyData, in the same relative
            // order as the property tables. Wall and the traps again have no entry.
            MainBuildingSizePropertyData = new MainBuildingSizePropertyData(this);
            ResearchCenterSizePropertyData = new ResearchCenterSizePropertyData(this);
            AllianceCenterSizePropertyData = new AllianceCenterSizePropertyData(this);
            MapCenterSizePropertyData = new MapCenterSizePropertyData(this);
            GoldMineSizePropertyData = new GoldMineSizePropertyData(this);
            ManaSourceSizePropertyData = new ManaSourceSizePropertyData(this);
            GoldStorageSizePropertyData = new GoldStorageSizePropertyData(this);
            ManaStorageSizePropertyData = new ManaStorageSizePropertyData(this);
            BarracksSizePropertyData = new BarracksSizePropertyData(this);
            CampSizePropertyData = new CampSizePropertyData(this);
            ShrineSizePropertyData = new ShrineSizePropertyData(this);
            SpellCastSizePropertyData = new SpellCastSizePropertyData(this);
            Tower1SizePropertyData = new Tower1SizePropertyData(this);
            Tower2SizePropertyData = new Tower2SizePropertyData(this);
            Tower3SizePropertyData = new Tower3SizePropertyData(this);
            Tower4SizePropertyData = new Tower4SizePropertyData(this);
            Tower5SizePropertyData = new Tower5SizePropertyData(this);
            Tower6SizePropertyData = new Tower6SizePropertyData(this);
            Tower7SizePropertyData = new Tower7SizePropertyData(this);
            WorkerShackSizePropertyData = new WorkerShackSizePropertyData(this);
            LuckyHouseSizePropertyData = new LuckyHouseSizePropertyData(this);
            ArenaSizePropertyData = new ArenaSizePropertyData(this);
            ChallengeBaseConfigPropertyData = new ChallengeBaseConfigPropertyData(this);
            ChallengeSectionRulePropertyData = new ChallengeSectionRulePropertyData(this);
            DropRulesData = new DropRulesData(this);
            EquipPropertyData = new EquipPropertyData(this);
            EquipSkillPlusData = new EquipSkillPlusData(this);
            EquipDropRuleData = new EquipDropRuleData(this);
            EquipDropSettingData = new EquipDropSettingData(this);
            EquipQualitySettingData = new EquipQualitySettingData(this);
            MatchRulesPropertyData = new MatchRulesPropertyData(this);
            KFameSettingsData = new KFameSettingsData(this);
            MFameSettingsData = new MFameSettingsData(this);
            MBaseHeroSettingsData = new MBaseHeroSettingsData(this);
            CoefSettingsData = new CoefSettingsData(this);
            MatchPlayersSettingsData = new MatchPlayersSettingsData(this);
            ChallengePlayersSettingsData = new ChallengePlayersSettingsData(this);
            ChallengeFameSettingData = new ChallengeFameSettingData(this);
            DestroyStarBonusSettingData = new DestroyStarBonusSettingData(this);
            GameEventEditorEventData = new GameEventEditorEventData(this);
            GameEventEditorActionData = new GameEventEditorActionData(this);
            GameEventEditorDialogActionData = new GameEventEditorDialogActionData(this);
            GameEventEditorNPCActionData = new GameEventEditorNPCActionData(this);
            GameEventEditorOperationActionData = new GameEventEditorOperationActionData(this);
            GameEventEditorRewardsActionData = new GameEventEditorRewardsActionData(this);
            GameEventEditorLoosenActionData = new GameEventEditorLoosenActionData(this);
            GameEventEditorInitTroopsData = new GameEventEditorInitTroopsData(this);
            OptionHelpData = new OptionHelpData(this);
            HeroSwordmanPropertyData = new HeroSwordmanPropertyData(this);
            SwordmanSkillEnergyWavePropertyData = new SwordmanSkillEnergyWavePropertyData(this);
            SwordmanSkillCommandPropertyData = new SwordmanSkillCommandPropertyData(this);
            HeroPriestPropertyData = new HeroPriestPropertyData(this);
            PriestSkillGuardianPropertyData = new PriestSkillGuardianPropertyData(this);
            PriestSkillTeleportPropertyData = new PriestSkillTeleportPropertyData(this);
            HeroMagePropertyData = new HeroMagePropertyData(this);
            MageSkillFrostPropertyData = new MageSkillFrostPropertyData(this);
            MageSkillBlizzardPropertyData = new MageSkillBlizzardPropertyData(this);
            HeroNinjaPropertyData = new HeroNinjaPropertyData(this);
            NinjaSkillWarpPropertyData = new NinjaSkillWarpPropertyData(this);
            NinjaSkillRefractionPropertyData = new NinjaSkillRefractionPropertyData(this);
            HeroHunterPropertyData = new HeroHunterPropertyData(this);
            HunterSkillSummonPetPropertyData = new HunterSkillSummonPetPropertyData(this);
            HunterSkillWildPropertyData = new HunterSkillWildPropertyData(this);
            HeroWizzardPropertyData = new HeroWizzardPropertyData(this);
            WizzardSkillWaterElementalPropertyData = new WizzardSkillWaterElementalPropertyData(this);
            WizzardSkillIceArmorPropertyData = new WizzardSkillIceArmorPropertyData(this);
            // AllHeroSettingsPropertyData is built after all eighteen hero and skill tables, so
            // its constructor can already see them through the manager. The pet and troop settings
            // tables are built before their individual tables.
            AllHeroSettingsPropertyData = new AllHeroSettingsPropertyData(this);
            IAPConfigData = new IAPConfigData(this);
            ItemPropertyData = new ItemPropertyData(this);
            ItemDropRuleData = new ItemDropRuleData(this);
            ItemRarityIntervalData = new ItemRarityIntervalData(this);
            ItemDropSettingData = new ItemDropSettingData(this);
            ItemBagExpandData = new ItemBagExpandData(this);
            ObstacleDefinesData = new ObstacleDefinesData(this);
            PayPropsDefinesData = new PayPropsDefinesData(this);
            AllPetPropertyData = new AllPetPropertyData(this);
            PetBoarPropertyData = new PetBoarPropertyData(this);
            PetWaterPropertyData = new PetWaterPropertyData(this);
            PlayerLevelInfoData = new PlayerLevelInfoData(this);
            PlayerTitleBaseData = new PlayerTitleBaseData(this);
            PVEConfigsData = new PVEConfigsData(this);
            CommonQuestDefineData = new CommonQuestDefineData(this);
            CommonQuestTargetDefineData = new CommonQuestTargetDefineData(this);
            ActivityQuestDefineData = new ActivityQuestDefineData(this);
            ActivityQuestTargetDefineData = new ActivityQuestTargetDefineData(this);
            RolePropertyData = new RolePropertyData(this);
            RunePropertyData = new RunePropertyData(this);
            RuneMakeRuleData = new RuneMakeRuleData(this);
            RuneHeroSlotUnlockData = new RuneHeroSlotUnlockData(this);
            RuneStoreItemData = new RuneStoreItemData(this);
            ShieldShopConfigData = new ShieldShopConfigData(this);
            ShieldAutoConfigData = new ShieldAutoConfigData(this);
            BulletPropertyData = new BulletPropertyData(this);
            TokenExchangeRulesPropertyData = new TokenExchangeRulesPropertyData(this);
            LootMapMultiplierPropertyData = new LootMapMultiplierPropertyData(this);
            LootCoefPropertyData = new LootCoefPropertyData(this);
            TokenExpandInventoryCapacityData = new TokenExpandInventoryCapacityData(this);
            TokenExchangeRMBSettingsData = new TokenExchangeRMBSettingsData(this);
            AllTroopSettingsPropertyData = new AllTroopSettingsPropertyData(this);
            TroopFootmanPropertyData = new TroopFootmanPropertyData(this);
            TroopSniperPropertyData = new TroopSniperPropertyData(this);
            TroopGreedPropertyData = new TroopGreedPropertyData(this);
            TroopGolemPropertyData = new TroopGolemPropertyData(this);
            TroopBombPropertyData = new TroopBombPropertyData(this);
            TroopTankPropertyData = new TroopTankPropertyData(this);
            TroopAircraftPropertyData = new TroopAircraftPropertyData(this);
            TroopDragonPropertyData = new TroopDragonPropertyData(this);
            TroopWorkerPropertyData = new TroopWorkerPropertyData(this);
            VipAffectContentData = new VipAffectContentData(this);
            // VipItemData is the last assignment. If any table constructor throws before this
            // point, the exception leaves the constructor and no DataManager is returned, so a
            // half-built manager never reaches a caller.
            VipItemData = new VipItemData(this);
        }
        #region Fill

        /// <summary>
        /// Each Fill method forwards one list of db_base rows to exactly one table's FillDbData and
        /// returns. The manager keeps no copy of the list and does not check it for null, emptiness
        /// or duplicate rows, so those cases are handled entirely inside FillDbData. Calling the
        /// same Fill method twice calls FillDbData twice on the same table; whether rows are
        /// appended or replaced is up to that table.
        /// </summary>
        public void Fill_db_achievement_define_Data(List<db_base> dbs)
        {
            AchievementDefineData.FillDbData(dbs);
         
        }
        public void Fill_db_adorning_defines_Data(List<db_base> dbs)
        {
            AdorningDefinesData.FillDbData(dbs);
         
        }
        public void Fill_db_building_defines_Data(List<db_base> dbs)
        {
            BuildingDefinesData.FillDbData(dbs);
         
        }
        /// <summary>
        /// From here the building Fill methods use lowercase, underscore-separated keys such as
        /// mainbuilding, research_center and gold_mine, not the field names. For example,
        /// Fill_db_gold_mine_Data feeds GoldMinePropertyData.
        /// </summary>
        public void Fill_db_mainbuilding_Data(List<db_base> dbs)
        {
            MainBuildingPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_research_center_Data(List<db_base> dbs)
        {
            ResearchCenterPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_alliance_center_Data(List<db_base> dbs)
        {
            AllianceCenterPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_map_center_Data(List<db_base> dbs)
        {
            MapCenterPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_gold_mine_Data(List<db_base> dbs)
        {
            GoldMinePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_mana_source_Data(List<db_base> dbs)
        {
            ManaSourcePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_gold_storage_Data(List<db_base> dbs)
        {
            GoldStoragePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_mana_storage_Data(List<db_base> dbs)
        {
            ManaStoragePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_barracks_Data(List<db_base> dbs)
        {
            BarracksPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_camp_Data(List<db_base> dbs)
        {
            CampPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_shrine_Data(List<db_base> dbs)
        {
            ShrinePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_spell_cast_Data(List<db_base> dbs)
        {
            SpellCastPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_wall_Data(List<db_base> dbs)
        {
            WallPropertyData.FillDbData(dbs);
         
        }
        /// <summary>
        /// The seven tower Fill methods differ only by the digit in the key, so passing one tower's
        /// rows to another tower's method compiles and runs. The mix-up would show only in the
        /// data.
        /// </summary>
        public void Fill_db_tower1_Data(List<db_base> dbs)
        {
            Tower1PropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_tower2_Data(List<db_base> dbs)
        {
            Tower2PropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_tower3_Data(List<db_base> dbs)
        {
            Tower3PropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_tower4_Data(List<db_base> dbs)
        {
            Tower4PropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_tower5_Data(List<db_base> dbs)
        {
            Tower5PropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_tower6_Data(List<db_base> dbs)
        {
            Tower6PropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_tower7_Data(List<db_base> dbs)
        {
            Tower7PropertyData.FillDbData(dbs);
         
        }
        /// <summary>
        /// The four trap Fill methods (trap, heavy_trap, fog_trap, frost_trap) have no Size
        /// counterparts, matching the missing trap size tables.
        /// </summary>
        public void Fill_db_trap_Data(List<db_base> dbs)
        {
            TrapPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_heavy_trap_Data(List<db_base> dbs)
        {
            HeavyTrapPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_fog_trap_Data(List<db_base> dbs)
        {
            FogTrapPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_frost_trap_Data(List<db_base> dbs)
        {
            FrostTrapPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_worker_shack_Data(List<db_base> dbs)
        {
            WorkerShackPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_lucky_house_Data(List<db_base> dbs)
        {
            LuckyHousePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_arena_Data(List<db_base> dbs)
        {
            ArenaPropertyData.FillDbData(dbs);
         
        }
        /// <summary>
        /// Size Fill methods attach "Size" directly to the building key without an underscore, as
        /// in mainbuildingSize or gold_mineSize. Each one feeds the matching SizePropertyData
        /// table, not the property table fed by the plain key.
        /// </summary>
        public void Fill_db_mainbuildingSize_Data(List<db_base> dbs)
        {
            MainBuildingSizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_research_centerSize_Data(List<db_base> dbs)
        {
            ResearchCenterSizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_alliance_centerSize_Data(List<db_base> dbs)
        {
            AllianceCenterSizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_map_centerSize_Data(List<db_base> dbs)
        {
            MapCenterSizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_gold_mineSize_Data(List<db_base> dbs)
        {
            GoldMineSizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_mana_sourceSize_Data(List<db_base> dbs)
        {
            ManaSourceSizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_gold_storageSize_Data(List<db_base> dbs)
        {
            GoldStorageSizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_mana_storageSize_Data(List<db_base> dbs)
        {
            ManaStorageSizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_barracksSize_Data(List<db_base> dbs)
        {
            BarracksSizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_campSize_Data(List<db_base> dbs)
        {
            CampSizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_shrineSize_Data(List<db_base> dbs)
        {
            ShrineSizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_spell_castSize_Data(List<db_base> dbs)
        {
            SpellCastSizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_tower1Size_Data(List<db_base> dbs)
        {
            Tower1SizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_tower2Size_Data(List<db_base> dbs)
        {
            Tower2SizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_tower3Size_Data(List<db_base> dbs)
        {
            Tower3SizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_tower4Size_Data(List<db_base> dbs)
        {
            Tower4SizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_tower5Size_Data(List<db_base> dbs)
        {
            Tower5SizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_tower6Size_Data(List<db_base> dbs)
        {
            Tower6SizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_tower7Size_Data(List<db_base> dbs)
        {
            Tower7SizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_worker_shackSize_Data(List<db_base> dbs)
        {
            WorkerShackSizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_lucky_houseSize_Data(List<db_base> dbs)
        {
            LuckyHouseSizePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_arenaSize_Data(List<db_base> dbs)
        {
            ArenaSizePropertyData.FillDbData(dbs);
         
        }
        /// <summary>
        /// The challenge methods keep the table's CamelCase key (ChallengeBaseConfig,
        /// ChallengeSectionRule). The building methods above use lowercase keys instead.
        /// </summary>
        public void Fill_db_ChallengeBaseConfig_Data(List<db_base> dbs)
        {
            ChallengeBaseConfigPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_ChallengeSectionRule_Data(List<db_base> dbs)
        {
            ChallengeSectionRulePropertyData.FillDbData(dbs);
         
        }
        /// <summary>
        /// Fill_drop_rules_Data has no db_ prefix, unlike the methods around it, and feeds
        /// DropRulesData.
        /// </summary>
        public void Fill_drop_rules_Data(List<db_base> dbs)
        {
            DropRulesData.FillDbData(dbs);
         
        }
        public void Fill_db_equip_property_Data(List<db_base> dbs)
        {
            EquipPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_equip_skill_plus_Data(List<db_base> dbs)
        {
            EquipSkillPlusData.FillDbData(dbs);
         
        }
        public void Fill_db_equip_drop_rule_Data(List<db_base> dbs)
        {
            EquipDropRuleData.FillDbData(dbs);
         
        }
        public void Fill_db_equip_drop_setting_Data(List<db_base> dbs)
        {
            EquipDropSettingData.FillDbData(dbs);
         
        }
        public void Fill_db_equip_quality_setting_Data(List<db_base> dbs)
        {
            EquipQualitySettingData.FillDbData(dbs);
         
        }
        public void Fill_db_MatchRules_Data(List<db_base> dbs)
        {
            MatchRulesPropertyData.FillDbData(dbs);
         
        }
        /// <summary>
        /// These four methods feed the SettingsData tables through shortened keys: KFame goes to
        /// KFameSettingsData, mFame (lowercase m) to MFameSettingsData, mBaseHero to
        /// MBaseHeroSettingsData, and Coef to CoefSettingsData.
        /// </summary>
        public void Fill_db_KFame_Data(List<db_base> dbs)
        {
            KFameSettingsData.FillDbData(dbs);
         
        }
        public void Fill_db_mFame_Data(List<db_base> dbs)
        {
            MFameSettingsData.FillDbData(dbs);
         
        }
        public void Fill_db_mBaseHero_Data(List<db_base> dbs)
        {
            MBaseHeroSettingsData.FillDbData(dbs);
         
        }
        public void Fill_db_Coef_Data(List<db_base> dbs)
        {
            CoefSettingsData.FillDbData(dbs);
         
        }
        public void Fill_db_MatchPlayers_Data(List<db_base> dbs)
        {
            MatchPlayersSettingsData.FillDbData(dbs);
         
        }
        public void Fill_db_ChallengePlayers_Data(List<db_base> dbs)
        {
            ChallengePlayersSettingsData.FillDbData(dbs);
         
        }
        public void Fill_db_challenge_fame_Data(List<db_base> dbs)
        {
            ChallengeFameSettingData.FillDbData(dbs);
         
        }
        public void Fill_db_destroy_star_bonus_Data(List<db_base> dbs)
        {
            DestroyStarBonusSettingData.FillDbData(dbs);
         
        }
        /// <summary>
        /// The event editor Fill methods start here. Fill_db_Event_Data feeds
        /// GameEventEditorEventData, and the following methods map Action, DialogAction, NPCAction,
        /// OperationAction, RewardsAction, LoosenAction and InitTroops to the matching
        /// GameEventEditor tables.
        /// </summary>
        public void Fill_db_Event_Data(List<db_base> dbs)
        {
            GameEventEditorEventData.FillDbData(dbs);
         
        }
        public void Fill_db_Action_Data(List<db_base> dbs)
        {
            GameEventEditorActionData.FillDbData(dbs);
         
        }
        public void Fill_db_DialogAction_Data(List<db_base> dbs)
        {
            GameEventEditorDialogActionData.FillDbData(dbs);
         
        }
        public void Fill_db_NPCAction_Data(List<db_base> dbs)
        {
            GameEventEditorNPCActionData.FillDbData(dbs);
         
        }
        public void Fill_db_OperationAction_Data(List<db_base> dbs)
        {
            GameEventEditorOperationActionData.FillDbData(dbs);
         
        }
        public void Fill_db_RewardsAction_Data(List<db_base> dbs)
        {
            GameEventEditorRewardsActionData.FillDbData(dbs);
         
        }
        public void Fill_db_LoosenAction_Data(List<db_base> dbs)
        {
            GameEventEditorLoosenActionData.FillDbData(dbs);
         
        }
        public void Fill_db_InitTroops_Data(List<db_base> dbs)
        {
            GameEventEditorInitTroopsData.FillDbData(dbs);
         
        }
        /// <summary>
        /// Fill_help_Data feeds OptionHelpData. It is one of the few Fill methods whose key shares
        /// no word with the field name except "help".
        /// </summary>
        public void Fill_help_Data(List<db_base> dbs)
        {
            OptionHelpData.FillDbData(dbs);
         
        }
        public void Fill_db_hero_swordman_Data(List<db_base> dbs)
        {
            HeroSwordmanPropertyData.FillDbData(dbs);
         
        }
        /// <summary>
        /// The skill Fill methods are keyed by skill alone. energywave and command feed the
        /// Swordman skill tables, guardian and teleport the Priest ones, frost and blizzard the
        /// Mage ones, warp and refraction the Ninja ones, summonPet and wild the Hunter ones, and
        /// waterElemental and iceArmor the Wizzard ones.
        /// </summary>
        public void Fill_db_skill_energywave_Data(List<db_base> dbs)
        {
            SwordmanSkillEnergyWavePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_skill_command_Data(List<db_base> dbs)
        {
            SwordmanSkillCommandPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_hero_priest_Data(List<db_base> dbs)
        {
            HeroPriestPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_skill_guardian_Data(List<db_base> dbs)
        {
            PriestSkillGuardianPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_skill_teleport_Data(List<db_base> dbs)
        {
            PriestSkillTeleportPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_hero_mage_Data(List<db_base> dbs)
        {
            HeroMagePropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_skill_frost_Data(List<db_base> dbs)
        {
            MageSkillFrostPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_skill_blizzard_Data(List<db_base> dbs)
        {
            MageSkillBlizzardPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_hero_ninja_Data(List<db_base> dbs)
        {
            HeroNinjaPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_skill_warp_Data(List<db_base> dbs)
        {
            NinjaSkillWarpPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_skill_refraction_Data(List<db_base> dbs)
        {
            NinjaSkillRefractionPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_hero_hunter_Data(List<db_base> dbs)
        {
            HeroHunterPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_skill_summonPet_Data(List<db_base> dbs)
        {
            HunterSkillSummonPetPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_skill_wild_Data(List<db_base> dbs)
        {
            HunterSkillWildPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_hero_wizzard_Data(List<db_base> dbs)
        {
            HeroWizzardPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_skill_waterElemental_Data(List<db_base> dbs)
        {
            WizzardSkillWaterElementalPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_skill_iceArmor_Data(List<db_base> dbs)
        {
            WizzardSkillIceArmorPropertyData.FillDbData(dbs);
         
        }
        /// <summary>
        /// Fill_db_hero_settings_Data feeds AllHeroSettingsPropertyData, the shared table listed
        /// after the six hero groups.
        /// </summary>
        public void Fill_db_hero_settings_Data(List<db_base> dbs)
        {
            AllHeroSettingsPropertyData.FillDbData(dbs);
         
        }
        /// <summary>
        /// Fill_db_iap_config_Data feeds IAPConfigData. The key is lowercase here, while the field
        /// keeps the uppercase form.
        /// </summary>
        public void Fill_db_iap_config_Data(List<db_base> dbs)
        {
            IAPConfigData.FillDbData(dbs);
         
        }
        /// <summary>
        /// The item Fill methods omit the db_ prefix. Each one feeds the item table with the
        /// matching name, ending with Fill_item_bag_expand_Data into ItemBagExpandData.
        /// </summary>
        public void Fill_item_property_Data(List<db_base> dbs)
        {
            ItemPropertyData.FillDbData(dbs);
         
        }
        public void Fill_item_drop_rule_Data(List<db_base> dbs)
        {
            ItemDropRuleData.FillDbData(dbs);
         
        }
        public void Fill_item_rarity_interval_Data(List<db_base> dbs)
        {
            ItemRarityIntervalData.FillDbData(dbs);
         
        }
        public void Fill_item_drop_setting_Data(List<db_base> dbs)
        {
            ItemDropSettingData.FillDbData(dbs);
         
        }
        public void Fill_item_bag_expand_Data(List<db_base> dbs)
        {
            ItemBagExpandData.FillDbData(dbs);
         
        }
        public void Fill_db_obstacle_defines_Data(List<db_base> dbs)
        {
            ObstacleDefinesData.FillDbData(dbs);
         
        }
        /// <summary>
        /// Fill_db_payProps_defines_Data feeds PayPropsDefinesData. The key mixes camelCase with
        /// underscores, so a search for "pay_props" finds nothing.
        /// </summary>
        public void Fill_db_payProps_defines_Data(List<db_base> dbs)
        {
            PayPropsDefinesData.FillDbData(dbs);
         
        }
        public void Fill_db_all_pet_Data(List<db_base> dbs)
        {
            AllPetPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_pet_boar_Data(List<db_base> dbs)
        {
            PetBoarPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_pet_water_Data(List<db_base> dbs)
        {
            PetWaterPropertyData.FillDbData(dbs);
         
        }
        /// <summary>
        /// Fill_db_playerLevelData_Data feeds PlayerLevelInfoData. The method says "LevelData"
        /// while the field says "LevelInfoData".
        /// </summary>
        public void Fill_db_playerLevelData_Data(List<db_base> dbs)
        {
            PlayerLevelInfoData.FillDbData(dbs);
         
        }
        /// <summary>
        /// Fill_db_title_Data feeds PlayerTitleBaseData, and the next method,
        /// Fill_db_pve_info_Data, feeds PVEConfigsData.
        /// </summary>
        public void Fill_db_title_Data(List<db_base> dbs)
        {
            PlayerTitleBaseData.FillDbData(dbs);
         
        }
        public void Fill_db_pve_info_Data(List<db_base> dbs)
        {
            PVEConfigsData.FillDbData(dbs);
         
        }
        public void Fill_db_commonQuest_define_Data(List<db_base> dbs)
        {
            CommonQuestDefineData.FillDbData(dbs);
         
        }
        public void Fill_db_commonQuestTarget_define_Data(List<db_base> dbs)
        {
            CommonQuestTargetDefineData.FillDbData(dbs);
         
        }
        public void Fill_db_activityQuest_define_Data(List<db_base> dbs)
        {
            ActivityQuestDefineData.FillDbData(dbs);
         
        }
        public void Fill_db_activityQuestTarget_define_Data(List<db_base> dbs)
        {
            ActivityQuestTargetDefineData.FillDbData(dbs);
         
        }
        /// <summary>
        /// Fill_db_RoleProperty_Data feeds RolePropertyData and is one of the few methods whose key
        /// matches the field name almost exactly.
        /// </summary>
        public void Fill_db_RoleProperty_Data(List<db_base> dbs)
        {
            RolePropertyData.FillDbData(dbs);
         
        }
        /// <summary>
        /// The rune Fill methods omit the db_ prefix like the item ones. Each feeds the rune table
        /// with the matching suffix (property, make_rule, hero_slot_unlock, store_item).
        /// </summary>
        public void Fill_rune_property_Data(List<db_base> dbs)
        {
            RunePropertyData.FillDbData(dbs);
         
        }
        public void Fill_rune_make_rule_Data(List<db_base> dbs)
        {
            RuneMakeRuleData.FillDbData(dbs);
         
        }
        public void Fill_rune_hero_slot_unlock_Data(List<db_base> dbs)
        {
            RuneHeroSlotUnlockData.FillDbData(dbs);
         
        }
        public void Fill_rune_store_item_Data(List<db_base> dbs)
        {
            RuneStoreItemData.FillDbData(dbs);
         
        }
        /// <summary>
        /// The shield methods name the kind before the word shield (shop_shield, auto_shield),
        /// while the fields name it after (ShieldShopConfigData, ShieldAutoConfigData).
        /// </summary>
        public void Fill_db_shop_shield_Data(List<db_base> dbs)
        {
            ShieldShopConfigData.FillDbData(dbs);
         
        }
        public void Fill_db_auto_shield_Data(List<db_base> dbs)
        {
            ShieldAutoConfigData.FillDbData(dbs);
         
        }
        /// <summary>
        /// Fill_db_bullet_settings_Data feeds BulletPropertyData, so "settings" in the method
        /// becomes "Property" in the field.
        /// </summary>
        public void Fill_db_bullet_settings_Data(List<db_base> dbs)
        {
            BulletPropertyData.FillDbData(dbs);
         
        }
        /// <summary>
        /// The token and loot methods drop words from the field names. TokenExchange feeds
        /// TokenExchangeRulesPropertyData and TokenExpandInventory feeds
        /// TokenExpandInventoryCapacityData.
        /// </summary>
        public void Fill_db_TokenExchange_Data(List<db_base> dbs)
        {
            TokenExchangeRulesPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_LootMapMultiplier_Data(List<db_base> dbs)
        {
            LootMapMultiplierPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_LootCoef_Data(List<db_base> dbs)
        {
            LootCoefPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_TokenExpandInventory_Data(List<db_base> dbs)
        {
            TokenExpandInventoryCapacityData.FillDbData(dbs);
         
        }
        public void Fill_db_TokenExchangeRMB_Data(List<db_base> dbs)
        {
            TokenExchangeRMBSettingsData.FillDbData(dbs);
         
        }
        /// <summary>
        /// Fill_db_troop_settings_Data feeds AllTroopSettingsPropertyData, and the nine methods
        /// after it each feed one Troop table keyed by the lowercase troop name.
        /// </summary>
        public void Fill_db_troop_settings_Data(List<db_base> dbs)
        {
            AllTroopSettingsPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_troop_footman_Data(List<db_base> dbs)
        {
            TroopFootmanPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_troop_sniper_Data(List<db_base> dbs)
        {
            TroopSniperPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_troop_greed_Data(List<db_base> dbs)
        {
            TroopGreedPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_troop_golem_Data(List<db_base> dbs)
        {
            TroopGolemPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_troop_bomb_Data(List<db_base> dbs)
        {
            TroopBombPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_troop_tank_Data(List<db_base> dbs)
        {
            TroopTankPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_troop_aircraft_Data(List<db_base> dbs)
        {
            TroopAircraftPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_troop_dragon_Data(List<db_base> dbs)
        {
            TroopDragonPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_troop_worker_Data(List<db_base> dbs)
        {
            TroopWorkerPropertyData.FillDbData(dbs);
         
        }
        public void Fill_db_vipAffectContent_Data(List<db_base> dbs)
        {
            VipAffectContentData.FillDbData(dbs);
         
        }
        /// <summary>
        /// Fill_db_vipItem_Data is the last of the 140 Fill methods, one per table. No method here
        /// fills all tables at once, so a caller that skips one leaves that table in its
        /// constructor-made state.
        /// </summary>
        public void Fill_db_vipItem_Data(List<db_base> dbs)
        {
            VipItemData.FillDbData(dbs);
         
        }
        
        #endregion
        
        #region Gen
        /// <summary>
        /// Calls each table's parameterless WriteProperties once, in declaration order, and returns
        /// nothing. The manager passes no path, stream or state, so what each table produces and
        /// where it goes is decided inside the table. The method neither requires nor checks that
        /// the Fill methods ran first, so a table that was never filled still reaches its
        /// WriteProperties. An exception from one table stops the loop of calls there, and the
        /// later tables are not reached.
        /// </summary>
        public void WriteProperties()
        {
            
            
            AchievementDefineData.WriteProperties();
            AdorningDefinesData.WriteProperties();
            BuildingDefinesData.WriteProperties();
            MainBuildingPropertyData.WriteProperties();
            ResearchCenterPropertyData.WriteProperties();
            AllianceCenterPropertyData.WriteProperties();
            MapCenterPropertyData.WriteProperties();
            GoldMinePropertyData.WriteProperties();
            ManaSourcePropertyData.WriteProperties();
            GoldStoragePropertyData.WriteProperties();
            ManaStoragePropertyData.WriteProperties();
            BarracksPropertyData.WriteProperties();
            CampPropertyData.WriteProperties();
            ShrinePropertyData.WriteProperties();
            SpellCastPropertyData.WriteProperties();
            WallPropertyData.WriteProperties();
            Tower1PropertyData.WriteProperties();
            Tower2PropertyData.WriteProperties();
            Tower3PropertyData.WriteProperties();
            Tower4PropertyData.WriteProperties();
            Tower5PropertyData.WriteProperties();
            Tower6PropertyData.WriteProperties();
            Tower7PropertyData.WriteProperties();
            TrapPropertyData.WriteProperties();
            HeavyTrapPropertyData.WriteProperties();
            FogTrapPropertyData.WriteProperties();
            FrostTrapPropertyData.WriteProperties();
            WorkerShackPropertyData.WriteProperties();
            LuckyHousePropertyData.WriteProperties();
            ArenaPropertyData.WriteProperties();
            // The size tables run here in the same relative order as in the field list, after
            // ArenaPropertyData and before the challenge tables.
            MainBuildingSizePropertyData.WriteProperties();
            ResearchCenterSizePropertyData.WriteProperties();
            AllianceCenterSizePropertyData.WriteProperties();
            MapCenterSizePropertyData.WriteProperties();
            GoldMineSizePropertyData.WriteProperties();
            ManaSourceSizePropertyData.WriteProperties();
            GoldStorageSizePropertyData.WriteProperties();
            ManaStorageSizePropertyData.WriteProperties();
            BarracksSizePropertyData.WriteProperties();
            CampSizePropertyData.WriteProperties();
            ShrineSizePropertyData.WriteProperties();
            SpellCastSizePropertyData.WriteProperties();
            Tower1SizePropertyData.WriteProperties();
            Tower2SizePropertyData.WriteProperties();
            Tower3SizePropertyData.WriteProperties();
            Tower4SizePropertyData.WriteProperties();
            Tower5SizePropertyData.WriteProperties();
            Tower6SizePropertyData.WriteProperties();
            Tower7SizePropertyData.WriteProperties();
            WorkerShackSizePropertyData.WriteProperties();
            LuckyHouseSizePropertyData.WriteProperties();
            ArenaSizePropertyData.WriteProperties();
            ChallengeBaseConfigPropertyData.WriteProperties();
            ChallengeSectionRulePropertyData.WriteProperties();
            DropRulesData.WriteProperties();
            EquipPropertyData.WriteProperties();
            EquipSkillPlusData.WriteProperties();
            EquipDropRuleData.WriteProperties();
            EquipDropSettingData.WriteProperties();
            EquipQualitySettingData.WriteProperties();
            MatchRulesPropertyData.WriteProperties();
            KFameSettingsData.WriteProperties();
            MFameSettingsData.WriteProperties();
            MBaseHeroSettingsData.WriteProperties();
            CoefSettingsData.WriteProperties();
            MatchPlayersSettingsData.WriteProperties();
            ChallengePlayersSettingsData.WriteProperties();
            ChallengeFameSettingData.WriteProperties();
            DestroyStarBonusSettingData.WriteProperties();
            GameEventEditorEventData.WriteProperties();
            GameEventEditorActionData.WriteProperties();
            GameEventEditorDialogActionData.WriteProperties();
            GameEventEditorNPCActionData.WriteProperties();
            GameEventEditorOperationActionData.WriteProperties();
            GameEventEditorRewardsActionData.WriteProperties();
            GameEventEditorLoosenActionData.WriteProperties();
            GameEventEditorInitTroopsData.WriteProperties();
            OptionHelpData.WriteProperties();
            // The hero and skill tables follow their field grouping (a hero, then its two skills)
            // for all six heroes, with AllHeroSettingsPropertyData after them.
            HeroSwordmanPropertyData.WriteProperties();
            SwordmanSkillEnergyWavePropertyData.WriteProperties();
            SwordmanSkillCommandPropertyData.WriteProperties();
            HeroPriestPropertyData.WriteProperties();
            PriestSkillGuardianPropertyData.WriteProperties();
            PriestSkillTeleportPropertyData.WriteProperties();
            HeroMagePropertyData.WriteProperties();
            MageSkillFrostPropertyData.WriteProperties();
            MageSkillBlizzardPropertyData.WriteProperties();
            HeroNinjaPropertyData.WriteProperties();
            NinjaSkillWarpPropertyData.WriteProperties();
            NinjaSkillRefractionPropertyData.WriteProperties();
            HeroHunterPropertyData.WriteProperties();
            HunterSkillSummonPetPropertyData.WriteProperties();
            HunterSkillWildPropertyData.WriteProperties();
            HeroWizzardPropertyData.WriteProperties();
            WizzardSkillWaterElementalPropertyData.WriteProperties();
            WizzardSkillIceArmorPropertyData.WriteProperties();
            AllHeroSettingsPropertyData.WriteProperties();
            IAPConfigData.WriteProperties();
            ItemPropertyData.WriteProperties();
            ItemDropRuleData.WriteProperties();
            ItemRarityIntervalData.WriteProperties();
            ItemDropSettingData.WriteProperties();
            ItemBagExpandData.WriteProperties();
            ObstacleDefinesData.WriteProperties();
            PayPropsDefinesData.WriteProperties();
            AllPetPropertyData.WriteProperties();
            PetBoarPropertyData.WriteProperties();
            PetWaterPropertyData.WriteProperties();
            PlayerLevelInfoData.WriteProperties();
            PlayerTitleBaseData.WriteProperties();
            PVEConfigsData.WriteProperties();
            CommonQuestDefineData.WriteProperties();
            CommonQuestTargetDefineData.WriteProperties();
            ActivityQuestDefineData.WriteProperties();
            ActivityQuestTargetDefineData.WriteProperties();
            RolePropertyData.WriteProperties();
            RunePropertyData.WriteProperties();
            RuneMakeRuleData.WriteProperties();
            RuneHeroSlotUnlockData.WriteProperties();
            RuneStoreItemData.WriteProperties();
            ShieldShopConfigData.WriteProperties();
            ShieldAutoConfigData.WriteProperties();
            BulletPropertyData.WriteProperties();
            TokenExchangeRulesPropertyData.WriteProperties();
            LootMapMultiplierPropertyData.WriteProperties();
            LootCoefPropertyData.WriteProperties();
            TokenExpandInventoryCapacityData.WriteProperties();
            TokenExchangeRMBSettingsData.WriteProperties();
            AllTroopSettingsPropertyData.WriteProperties();
            TroopFootmanPropertyData.WriteProperties();
            TroopSniperPropertyData.WriteProperties();
            TroopGreedPropertyData.WriteProperties();
            TroopGolemPropertyData.WriteProperties();
            TroopBombPropertyData.WriteProperties();
            TroopTankPropertyData.WriteProperties();
            TroopAircraftPropertyData.WriteProperties();
            TroopDragonPropertyData.WriteProperties();
            TroopWorkerPropertyData.WriteProperties();
            VipAffectContentData.WriteProperties();
            // VipItemData is the last table visited. If any earlier WriteProperties call throws,
            // the tables after it in this list do not run, but the ones before it have already
            // done their work.
            VipItemData.WriteProperties();
        }
        /// <summary>
        /// Writes all 140 tables into one caller-supplied MemoryStream, one after another, starting
        /// at the stream's current Position. This method does not reset, seek, flush or close the
        /// stream. After saving, the caller must move Position back to where writing started before
        /// passing the same stream to LoadFromStream. stream.ToArray() returns the whole buffer
        /// regardless of Position.
        /// </summary>
        public void SaveToStream(MemoryStream stream)
        {
            // AchievementDefineData is written first, so on a fresh stream its bytes start at
            // position 0. LoadFromStream must therefore read it first.
            AchievementDefineData.Serialize(stream);
            AdorningDefinesData.Serialize(stream);
            BuildingDefinesData.Serialize(stream);
            MainBuildingPropertyData.Serialize(stream);
            ResearchCenterPropertyData.Serialize(stream);
            AllianceCenterPropertyData.Serialize(stream);
            MapCenterPropertyData.Serialize(stream);
            GoldMinePropertyData.Serialize(stream);
            ManaSourcePropertyData.Serialize(stream);
            GoldStoragePropertyData.Serialize(stream);
            ManaStoragePropertyData.Serialize(stream);
            BarracksPropertyData.Serialize(stream);
            CampPropertyData.Serialize(stream);
            ShrinePropertyData.Serialize(stream);
            SpellCastPropertyData.Serialize(stream);
            WallPropertyData.Serialize(stream);
            Tower1PropertyData.Serialize(stream);
            Tower2PropertyData.Serialize(stream);
            Tower3PropertyData.Serialize(stream);
            Tower4PropertyData.Serialize(stream);
            Tower5PropertyData.Serialize(stream);
            Tower6PropertyData.Serialize(stream);
            Tower7PropertyData.Serialize(stream);
            TrapPropertyData.Serialize(stream);
            HeavyTrapPropertyData.Serialize(stream);
            FogTrapPropertyData.Serialize(stream);
            FrostTrapPropertyData.Serialize(stream);
            WorkerShackPropertyData.Serialize(stream);
            LuckyHousePropertyData.Serialize(stream);
            ArenaPropertyData.Serialize(stream);
            // The size tables are written immediately after ArenaPropertyData's bytes.
            // LoadFromStream reads them at the same point, so moving this block in one method but
            // not the other would hand building property bytes to a size table.
            MainBuildingSizePropertyData.Serialize(stream);
            ResearchCenterSizePropertyData.Serialize(stream);
            AllianceCenterSizePropertyData.Serialize(stream);
            MapCenterSizePropertyData.Serialize(stream);
            GoldMineSizePropertyData.Serialize(stream);
            ManaSourceSizePropertyData.Serialize(stream);
            GoldStorageSizePropertyData.Serialize(stream);
            ManaStorageSizePropertyData.Serialize(stream);
            BarracksSizePropertyData.Serialize(stream);
            CampSizePropertyData.Serialize(stream);
            ShrineSizePropertyData.Serialize(stream);
            SpellCastSizePropertyData.Serialize(stream);
            Tower1SizePropertyData.Serialize(stream);
            Tower2SizePropertyData.Serialize(stream);
            Tower3SizePropertyData.Serialize(stream);
            Tower4SizePropertyData.Serialize(stream);
            Tower5SizePropertyData.Serialize(stream);
            Tower6SizePropertyData.Serialize(stream);
            Tower7SizePropertyData.Serialize(stream);
            WorkerShackSizePropertyData.Serialize(stream);
            LuckyHouseSizePropertyData.Serialize(stream);
            ArenaSizePropertyData.Serialize(stream);
            ChallengeBaseConfigPropertyData.Serialize(stream);
            ChallengeSectionRulePropertyData.Serialize(stream);
            // This worked example shows why the order matters. If a new table were inserted after
            // DropRulesData here but appended at the end of LoadFromStream, then on load
            // EquipPropertyData's DeSerialize would start at the new table's bytes, and every
            // table after it would be offset as well.
            DropRulesData.Serialize(stream);
            EquipPropertyData.Serialize(stream);
            EquipSkillPlusData.Serialize(stream);
            EquipDropRuleData.Serialize(stream);
            EquipDropSettingData.Serialize(stream);
            EquipQualitySettingData.Serialize(stream);
            MatchRulesPropertyData.Serialize(stream);
            KFameSettingsData.Serialize(stream);
            MFameSettingsData.Serialize(stream);
            MBaseHeroSettingsData.Serialize(stream);
            CoefSettingsData.Serialize(stream);
            MatchPlayersSettingsData.Serialize(stream);
            ChallengePlayersSettingsData.Serialize(stream);
            ChallengeFameSettingData.Serialize(stream);
            DestroyStarBonusSettingData.Serialize(stream);
            GameEventEditorEventData.Serialize(stream);
            GameEventEditorActionData.Serialize(stream);
            GameEventEditorDialogActionData.Serialize(stream);
            GameEventEditorNPCActionData.Serialize(stream);
            GameEventEditorOperationActionData.Serialize(stream);
            GameEventEditorRewardsActionData.Serialize(stream);
            GameEventEditorLoosenActionData.Serialize(stream);
            GameEventEditorInitTroopsData.Serialize(stream);
            OptionHelpData.Serialize(stream);
            HeroSwordmanPropertyData.Serialize(stream);
            SwordmanSkillEnergyWavePropertyData.Serialize(stream);
            SwordmanSkillCommandPropertyData.Serialize(stream);
            HeroPriestPropertyData.Serialize(stream);
            PriestSkillGuardianPropertyData.Serialize(stream);
            PriestSkillTeleportPropertyData.Serialize(stream);
            HeroMagePropertyData.Serialize(stream);
            MageSkillFrostPropertyData.Serialize(stream);
            MageSkillBlizzardPropertyData.Serialize(stream);
            HeroNinjaPropertyData.Serialize(stream);
            NinjaSkillWarpPropertyData.Serialize(stream);
            NinjaSkillRefractionPropertyData.Serialize(stream);
            HeroHunterPropertyData.Serialize(stream);
            HunterSkillSummonPetPropertyData.Serialize(stream);
            HunterSkillWildPropertyData.Serialize(stream);
            HeroWizzardPropertyData.Serialize(stream);
            WizzardSkillWaterElementalPropertyData.Serialize(stream);
            WizzardSkillIceArmorPropertyData.Serialize(stream);
            AllHeroSettingsPropertyData.Serialize(stream);
            // IAPConfigData sits between the hero tables and the item tables in both SaveToStream
            // and LoadFromStream. Its slot is fixed by this position, not by any tag written into
            // the stream here.
            IAPConfigData.Serialize(stream);
            ItemPropertyData.Serialize(stream);
            ItemDropRuleData.Serialize(stream);
            ItemRarityIntervalData.Serialize(stream);
            ItemDropSettingData.Serialize(stream);
            ItemBagExpandData.Serialize(stream);
            ObstacleDefinesData.Serialize(stream);
            PayPropsDefinesData.Serialize(stream);
            AllPetPropertyData.Serialize(stream);
            PetBoarPropertyData.Serialize(stream);
            PetWaterPropertyData.Serialize(stream);
            PlayerLevelInfoData.Serialize(stream);
            PlayerTitleBaseData.Serialize(stream);
            PVEConfigsData.Serialize(stream);
            CommonQuestDefineData.Serialize(stream);
            CommonQuestTargetDefineData.Serialize(stream);
            ActivityQuestDefineData.Serialize(stream);
            ActivityQuestTargetDefineData.Serialize(stream);
            RolePropertyData.Serialize(stream);
            RunePropertyData.Serialize(stream);
            RuneMakeRuleData.Serialize(stream);
            RuneHeroSlotUnlockData.Serialize(stream);
            RuneStoreItemData.Serialize(stream);
            ShieldShopConfigData.Serialize(stream);
            ShieldAutoConfigData.Serialize(stream);
            BulletPropertyData.Serialize(stream);
            TokenExchangeRulesPropertyData.Serialize(stream);
            LootMapMultiplierPropertyData.Serialize(stream);
            LootCoefPropertyData.Serialize(stream);
            TokenExpandInventoryCapacityData.Serialize(stream);
            TokenExchangeRMBSettingsData.Serialize(stream);
            AllTroopSettingsPropertyData.Serialize(stream);
            TroopFootmanPropertyData.Serialize(stream);
            TroopSniperPropertyData.Serialize(stream);
            TroopGreedPropertyData.Serialize(stream);
            TroopGolemPropertyData.Serialize(stream);
            TroopBombPropertyData.Serialize(stream);
            TroopTankPropertyData.Serialize(stream);
            TroopAircraftPropertyData.Serialize(stream);
            TroopDragonPropertyData.Serialize(stream);
            TroopWorkerPropertyData.Serialize(stream);
            VipAffectContentData.Serialize(stream);
            // VipItemData is written last. Once this returns, Position sits after the final
            // table's bytes, which is the right point for a caller that appends more data to the
            // same stream.
            VipItemData.Serialize(stream);
        }
        
        /// <summary>
        /// Reads the 140 tables from one caller-supplied MemoryStream in exactly SaveToStream's
        /// order, starting at the current Position without seeking. Each table reads on from
        /// wherever the previous DeSerialize left the shared position. Nothing here checks that the
        /// stream holds all 140 tables or that every byte was consumed, so a short, reordered or
        /// foreign stream becomes a problem inside some table's DeSerialize. Whether a table's
        /// earlier contents are replaced or merged is up to that table.
        /// </summary>
        public void LoadFromStream(MemoryStream stream)
        {
            // AchievementDefineData is read first, mirroring its first place in SaveToStream. On a
            // stream saved from position 0, the caller must set Position to 0 before this call.
            AchievementDefineData.DeSerialize(stream);
            AdorningDefinesData.DeSerialize(stream);
            BuildingDefinesData.DeSerialize(stream);
            MainBuildingPropertyData.DeSerialize(stream);
            ResearchCenterPropertyData.DeSerialize(stream);
            AllianceCenterPropertyData.DeSerialize(stream);
            MapCenterPropertyData.DeSerialize(stream);
            GoldMinePropertyData.DeSerialize(stream);
            ManaSourcePropertyData.DeSerialize(stream);
            GoldStoragePropertyData.DeSerialize(stream);
            ManaStoragePropertyData.DeSerialize(stream);
            BarracksPropertyData.DeSerialize(stream);
            CampPropertyData.DeSerialize(stream);
            ShrinePropertyData.DeSerialize(stream);
            SpellCastPropertyData.DeSerialize(stream);
            WallPropertyData.DeSerialize(stream);
            Tower1PropertyData.DeSerialize(stream);
            Tower2PropertyData.DeSerialize(stream);
            Tower3PropertyData.DeSerialize(stream);
            Tower4PropertyData.DeSerialize(stream);
            Tower5PropertyData.DeSerialize(stream);
            Tower6PropertyData.DeSerialize(stream);
            Tower7PropertyData.DeSerialize(stream);
            TrapPropertyData.DeSerialize(stream);
            HeavyTrapPropertyData.DeSerialize(stream);
            FogTrapPropertyData.DeSerialize(stream);
            FrostTrapPropertyData.DeSerialize(stream);
            WorkerShackPropertyData.DeSerialize(stream);
            LuckyHousePropertyData.DeSerialize(stream);
            ArenaPropertyData.DeSerialize(stream);
            // The size tables are read right after ArenaPropertyData, at the same point where
            // SaveToStream wrote them.
            MainBuildingSizePropertyData.DeSerialize(stream);
            ResearchCenterSizePropertyData.DeSerialize(stream);
            AllianceCenterSizePropertyData.DeSerialize(stream);
            MapCenterSizePropertyData.DeSerialize(stream);
            GoldMineSizePropertyData.DeSerialize(stream);
            ManaSourceSizePropertyData.DeSerialize(stream);
            GoldStorageSizePropertyData.DeSerialize(stream);
            ManaStorageSizePropertyData.DeSerialize(stream);
            BarracksSizePropertyData.DeSerialize(stream);
            CampSizePropertyData.DeSerialize(stream);
            ShrineSizePropertyData.DeSerialize(stream);
            SpellCastSizePropertyData.DeSerialize(stream);
            Tower1SizePropertyData.DeSerialize(stream);
            Tower2SizePropertyData.DeSerialize(stream);
            Tower3SizePropertyData.DeSerialize(stream);
            Tower4SizePropertyData.DeSerialize(stream);
            Tower5SizePropertyData.DeSerialize(stream);
            Tower6SizePropertyData.DeSerialize(stream);
            Tower7SizePropertyData.DeSerialize(stream);
            WorkerShackSizePropertyData.DeSerialize(stream);
            LuckyHouseSizePropertyData.DeSerialize(stream);
            ArenaSizePropertyData.DeSerialize(stream);
            ChallengeBaseConfigPropertyData.DeSerialize(stream);
            ChallengeSectionRulePropertyData.DeSerialize(stream);
            // DropRulesData is read in the same slot where SaveToStream wrote it, between
            // ChallengeSectionRulePropertyData and EquipPropertyData. Both methods must keep that
            // neighbourhood identical.
            DropRulesData.DeSerialize(stream);
            EquipPropertyData.DeSerialize(stream);
            EquipSkillPlusData.DeSerialize(stream);
            EquipDropRuleData.DeSerialize(stream);
            EquipDropSettingData.DeSerialize(stream);
            EquipQualitySettingData.DeSerialize(stream);
            MatchRulesPropertyData.DeSerialize(stream);
            KFameSettingsData.DeSerialize(stream);
            MFameSettingsData.DeSerialize(stream);
            MBaseHeroSettingsData.DeSerialize(stream);
            CoefSettingsData.DeSerialize(stream);
            MatchPlayersSettingsData.DeSerialize(stream);
            ChallengePlayersSettingsData.DeSerialize(stream);
            ChallengeFameSettingData.DeSerialize(stream);
            DestroyStarBonusSettingData.DeSerialize(stream);
            GameEventEditorEventData.DeSerialize(stream);
            GameEventEditorActionData.DeSerialize(stream);
            GameEventEditorDialogActionData.DeSerialize(stream);
            GameEventEditorNPCActionData.DeSerialize(stream);
            GameEventEditorOperationActionData.DeSerialize(stream);
            GameEventEditorRewardsActionData.DeSerialize(stream);
            GameEventEditorLoosenActionData.DeSerialize(stream);
            GameEventEditorInitTroopsData.DeSerialize(stream);
            OptionHelpData.DeSerialize(stream);
            HeroSwordmanPropertyData.DeSerialize(stream);
            SwordmanSkillEnergyWavePropertyData.DeSerialize(stream);
            SwordmanSkillCommandPropertyData.DeSerialize(stream);
            HeroPriestPropertyData.DeSerialize(stream);
            PriestSkillGuardianPropertyData.DeSerialize(stream);
            PriestSkillTeleportPropertyData.DeSerialize(stream);
            HeroMagePropertyData.DeSerialize(stream);
            MageSkillFrostPropertyData.DeSerialize(stream);
            MageSkillBlizzardPropertyData.DeSerialize(stream);
            HeroNinjaPropertyData.DeSerialize(stream);
            NinjaSkillWarpPropertyData.DeSerialize(stream);
            NinjaSkillRefractionPropertyData.DeSerialize(stream);
            HeroHunterPropertyData.DeSerialize(stream);
            HunterSkillSummonPetPropertyData.DeSerialize(stream);
            HunterSkillWildPropertyData.DeSerialize(stream);
            HeroWizzardPropertyData.DeSerialize(stream);
            WizzardSkillWaterElementalPropertyData.DeSerialize(stream);
            WizzardSkillIceArmorPropertyData.DeSerialize(stream);
            // AllHeroSettingsPropertyData is read after the eighteen hero and skill tables, as in
            // SaveToStream. Reordering the hero block in only one of the two methods would pair
            // each hero's bytes with another table.
            AllHeroSettingsPropertyData.DeSerialize(stream);
            IAPConfigData.DeSerialize(stream);
            ItemPropertyData.DeSerialize(stream);
            ItemDropRuleData.DeSerialize(stream);
            ItemRarityIntervalData.DeSerialize(stream);
            ItemDropSettingData.DeSerialize(stream);
            ItemBagExpandData.DeSerialize(stream);
            ObstacleDefinesData.DeSerialize(stream);
            PayPropsDefinesData.DeSerialize(stream);
            AllPetPropertyData.DeSerialize(stream);
            PetBoarPropertyData.DeSerialize(stream);
            PetWaterPropertyData.DeSerialize(stream);
            PlayerLevelInfoData.DeSerialize(stream);
            PlayerTitleBaseData.DeSerialize(stream);
            PVEConfigsData.DeSerialize(stream);
            CommonQuestDefineData.DeSerialize(stream);
            CommonQuestTargetDefineData.DeSerialize(stream);
            ActivityQuestDefineData.DeSerialize(stream);
            ActivityQuestTargetDefineData.DeSerialize(stream);
            RolePropertyData.DeSerialize(stream);
            RunePropertyData.DeSerialize(stream);
            RuneMakeRuleData.DeSerialize(stream);
            RuneHeroSlotUnlockData.DeSerialize(stream);
            RuneStoreItemData.DeSerialize(stream);
            ShieldShopConfigData.DeSerialize(stream);
            ShieldAutoConfigData.DeSerialize(stream);
            BulletPropertyData.DeSerialize(stream);
            TokenExchangeRulesPropertyData.DeSerialize(stream);
            LootMapMultiplierPropertyData.DeSerialize(stream);
            LootCoefPropertyData.DeSerialize(stream);
            TokenExpandInventoryCapacityData.DeSerialize(stream);
            TokenExchangeRMBSettingsData.DeSerialize(stream);
            AllTroopSettingsPropertyData.DeSerialize(stream);
            TroopFootmanPropertyData.DeSerialize(stream);
            TroopSniperPropertyData.DeSerialize(stream);
            TroopGreedPropertyData.DeSerialize(stream);
            TroopGolemPropertyData.DeSerialize(stream);
            TroopBombPropertyData.DeSerialize(stream);
            TroopTankPropertyData.DeSerialize(stream);
            TroopAircraftPropertyData.DeSerialize(stream);
            TroopDragonPropertyData.DeSerialize(stream);
            TroopWorkerPropertyData.DeSerialize(stream);
            VipAffectContentData.DeSerialize(stream);
            // VipItemData is read last. Bytes left in the stream after it are ignored by this
            // method, and Position is left after the last byte the table consumed.
            VipItemData.DeSerialize(stream);
        }
        #endregion
    }
}

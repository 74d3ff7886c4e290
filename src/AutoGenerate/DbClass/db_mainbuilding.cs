namespace AutoGenerate.DbClass
{
    /// <summary>
    /// One row of the main building table, one per level. Each *Limit field is the highest level
    /// the matching building may reach at this main building level.
    /// </summary>
    public class db_mainbuilding : db_base
	{
        public int Level; //等级
        public int GoldCapacity; //可囤积的金币
        public int ManaCapacity; //可储备的魔法能量
        public int Hitpoints; //生命值
        public int UpgradingCostGold; //升级消耗金豆
        /// <summary>
        /// Names of the buildings this level depends on. The array may be empty.
        /// </summary>
        public string[] BuildingDependence; //建筑依赖
        public int UpgradingTime; //升级时间
        public int Exp; //提供经验
        public int ResearchCenterLimit; //研究中心限制等级
        public int AllianceCenterLimit;//联盟中心限制等级
        public int GoldMineLimit; //金矿限制等级
        public int ManaSourceLimit; //魔法源限制等级
        public int GoldStorageLimit; //金库限制等级
        public int ManaStorageLimit; //魔力池限制等级
        public int BarracksLimit; //兵营限制等级
        public int CampLimit; //兽栏限制等级
        public int ShrineLimit; //囤油间限制等级
        public int WallLimit; //城墙限制等级
        public int Tower1Limit; //防御塔1限制等级
        public int Tower2Limit; //防御塔2限制等级
        public int Tower3Limit; //防御塔3限制等级
        public int Tower4Limit; //防御塔4限制等级
        public int Tower5Limit; //防御塔5限制等级
        public int Tower6Limit; //防御塔6限制等级
        public int Tower7Limit; //防御塔7限制等级
        public int TrapLimit; //陷阱1限制等级
        public int HeavyTrapLimit; //重力
        public int FogTrapLimit; //迷雾
        public int FrostTrapLimit; //冰冻
        public int WorkerShackLimit; //工棚限制等级
        public int LuckyHouseLimit; //幸运屋
        public int ArenaLimit; //竞技场
	}
}

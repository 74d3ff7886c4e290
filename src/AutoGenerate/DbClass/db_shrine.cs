namespace AutoGenerate.DbClass
{
    /// <summary>
    /// One row of the shrine table. It holds hero capacity and healing per second; MainBuildingLv
    /// is the main building level this row needs.
    /// </summary>
    public class db_shrine : db_base
	{
        public int Level; //等级
        public int Hitpoints; //生命值
        public int UpgradingCostMana; //升级消耗魔法
        public int UpgradingTime; //升级时间
        public int HeroCapacity; //英雄容量
        public int MainBuildingLv; //主基地限制等级
        public int HealPerSecond; //每秒恢复血量
        public int Exp; //提供经验
	}
}

namespace AutoGenerate.DbClass
{
    /// <summary>
    /// One row of the map center table. MainBuildingLv is the main building level this row needs.
    /// </summary>
    public class db_map_center : db_base
	{
        public int Level; //等级
        public int Hitpoints; //生命值
        public int UpgradingCostGold; //升级消耗金豆
        public int UpgradingTime; //升级时间
        public int MainBuildingLv; //主基地限制等级
        public int Exp; //提供经验
	}
}

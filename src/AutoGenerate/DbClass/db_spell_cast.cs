namespace AutoGenerate.DbClass
{
    /// <summary>
    /// One row of the spell cast building table. SpellCapacity is the spell capacity, and
    /// MainBuildingLv is the main building level this row needs.
    /// </summary>
    public class db_spell_cast : db_base
	{
        public int Level; //等级
        public int Hitpoints; //生命值
        public int UpgradingCostGold; //升级消耗金豆
        public int UpgradingTime; //升级时间
        public int SpellCapacity; //法术容量
        public int MainBuildingLv; //主基地限制等级
        public int Exp; //提供经验
	}
}

namespace AutoGenerate.DbClass
{
	/// <summary>
	/// One raw row of the rune_make_rule table, looked up by BaseRuneLevel.
	/// </summary>
	public class rune_make_rule : db_base
	{
		public int BaseRuneLevel;
		public int NextRuneLevel;
		public int RemoveCoseMana;
		public int RemoveCoseSoul;
		public int UpgradeCostMana;
		public int UpgradeCoseSoul;
		public int MinUpgradeCount;
		public int MaxUpgradeCount;
		public float MinSuccessRateDisplay;
		public float MaxSuccessRateDisplay;
		public float MinSuccessRateUse;
		public float MaxSuccessRateUse;
        
        public rune_make_rule()
        {
        }
	} 
}

namespace AutoGenerate.DbClass
{
	/// <summary>
	/// One raw row of the rune_hero_slot_unlock table, looked up by HeroRuneSlotId.
	/// </summary>
	public class rune_hero_slot_unlock : db_base
	{
		public int HeroRuneSlotId;
		public int UnlockLevel;
		public int UnlockCoseSoul;
        
        public rune_hero_slot_unlock()
        {
        }
	} 
}

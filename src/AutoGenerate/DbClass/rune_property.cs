namespace AutoGenerate.DbClass
{
	/// <summary>
	/// One raw row of the rune_property table, looked up by Id.
	/// </summary>
	public class rune_property : db_base
	{
		public int Id;
		public string RuneName;
		public int Level;
		public AutoGenerate.Type.RuneUseTargetType UseTarget;
		public string[] UseTargetSubTypes;
		public AutoGenerate.Type.RuneEffectTargetType EffectTarget;
		public string[] EffectTargetSubTypes;
		public AutoGenerate.Type.RuneEffectType EffectType;
		public string[] Parameters;
		public string Icon;
		public string Description;
        
        public rune_property()
        {
        }
	} 
}

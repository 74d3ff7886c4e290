namespace AutoGenerate.Type
{
	/// <summary>
	/// Keys of the RoleProperty table; callers pass them straight to GetPropertyByKeyName(int).
	/// </summary>
	public static class PropertyType
	{
		public const int HeroExpRatioSoldierYield = 1;
	}
}

/*
 * Hero titles: Novice is 1 and Veteran is 2.
 */
namespace AutoGenerate.Type
{
	public enum HeroTitle
	{
		Novice = 1,
		Veteran = 2,
	}
}

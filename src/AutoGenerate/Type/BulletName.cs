/*
 * Bullet names: Arrow is 1 and Frost_fly is 2.
 */
namespace AutoGenerate.Type
{
	public enum BulletName
	{
		Arrow = 1,
		Frost_fly = 2,
	}
}

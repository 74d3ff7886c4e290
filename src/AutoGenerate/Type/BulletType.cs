/*
 * Bullet paths: Line is 1 and Parabola is 2. No member is 0.
 */
namespace AutoGenerate.Type
{
	public enum BulletType
	{
		Line = 1,
		Parabola = 2,
	}
}

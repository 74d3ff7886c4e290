/*
 * Obstacle kinds numbered 1 to 5 without gaps.
 */
namespace AutoGenerate.Type
{
	public enum ObstacleType
	{
		Obstacle_1 = 1,
		Obstacle_2 = 2,
		Obstacle_3 = 3,
		Obstacle_4 = 4,
		Obstacle_5 = 5,
	}
}

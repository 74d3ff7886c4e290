/*
 * Cost, removal time and grid footprint of one obstacle kind, keyed by ObstacleType.
 */
namespace AutoGenerate.DbClass
{
	using Type = AutoGenerate.Type;
    public class db_obstacle_defines : db_base
	{
		public Type.ObstacleType ObstacleType;
		public int ObstacleSize; //障碍物占格子数
		public int BlockSize; //阻挡格子等级
		public Type.CostType CostType;
		public int Cost;
		public int RemoveTime;
	}
}

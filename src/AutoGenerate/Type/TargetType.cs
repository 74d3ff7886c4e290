/*
 * Target layers: Ground is 1, Air is 2 and Both is 3.
 */
namespace AutoGenerate.Type
{
	public enum TargetType
	{
		Ground = 1,
		Air = 2,
		Both = 3,
	}
}

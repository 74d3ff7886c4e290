/*
 * Speed kinds numbered 1 to 4, with gold and mana production first.
 */
namespace AutoGenerate.Type
{
	public enum PayPropsType
	{
		GoldProduceSpeed = 1,
		ManaProduceSpeed = 2,
		TrainingSpeed = 3,
		SkillRechargeSpeed = 4,
	}
}

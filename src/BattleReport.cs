/*
 * Data holders for attack results with no logic of their own. BattleReport carries gold, energy
 * and hero experience, and ChallengeReport carries fame and soul values. Both also carry
 * equipment, troop and hero drops and an opDatas byte payload.
 */
using System.Collections.Generic;

public class BattleReport
{
	public bool bRead;
	public bool bVictory;
	public int damageExtent;
	public byte starNum;
	public int gold;
	public int energy;
	public short heroGetExp;
	public EquipmentInfo equipmentInfo;
	public List<DropedTroopInfo> dropedTroopInfo;
	public DropedHeroInfo dropedHeroInfo;
	public bool isDropAllianceTroop;
	public List<Message.DamagedBuildingMacro> damagedBuildingList;

	public float HeroExpBonus;  
    public float LootGoldBonus;  
    public float LootEnergyBonus;

	public int lastTime;

	public byte[] opDatas;
}

public class ChallengeReport
{
	public bool bRead;
	public bool bVictory;
	public int damageExtent;
	public short Fame_atk_win;
	public short Fame_def_win;
	public short Fame_atk_lose;
	public short Fame_def_lost;
	public short Defender_Fame;
	public EquipmentInfo equipmentInfo;
	public List<DropedTroopInfo> dropedTroopInfo;
	public DropedHeroInfo dropedHeroInfo;
	public bool isDropAllianceTroop;

	public int soul;
	public float soulBonus;
	public float fameBonus;
	public int lastTime;

    public byte[] opDatas;
}

public class DropedTroopInfo
{
	public byte type;
	public short number;
	public byte lv;
	public DropedTroopInfo(byte type, short number, byte lv)
	{
		this.type = type;
		this.number = number;
		this.lv = lv;
	}
}

public class DropedHeroInfo
{
	public int type;
	public int lv;
	public int exp;
	public int life;
	public Message.HeroSkillInfoMacro[] skillInfos;
	public Message.HeroSlotInfoMarco[] slotInfos;

	/// <summary>
	/// Each call constructs a fresh HeroInfo from this record.
	/// </summary>
	public HeroInfo GetHeroInfo()
	{
		HeroInfo info = new HeroInfo(this);
		return info;
	}
}

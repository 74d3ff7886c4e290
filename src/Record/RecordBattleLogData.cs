/*
 * Holds one battle log record, made of a main battle, a second set of challenge-prefixed results,
 * a battle time, an opaque byte array and a list of damaged buildings, with change tracking per
 * field and a tagged binary format. Property setters and the Set...ListChanged methods raise the
 * flag at the field's FieldId index in IsFieldChanged and set the inherited isChanged;
 * SetFieldNotChanged clears both, along with every element of every list. Write emits a leading
 * total length from GetLocalRmsDatLen, then each field as an id byte, a four-byte length and the
 * payload, with the version stored as entry 0. Read consumes that header and hands the rest to
 * ReadFromV1 or ReadFromV2, chosen by the stored version and the current platform, because the two
 * layouts give some ids to different fields. Read and both decoders assign the backing fields
 * directly, so loading a record leaves the change flags as they were.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Message;


namespace Record
{
    /// <summary>
    /// Only field values and their flags live here; isChanged and changedType are inherited members
    /// written by the setters and SetFieldNotChanged, and RecordBase declares the
    /// SetFieldNotChanged, GetMacro and recordType members overridden below.
    /// </summary>
    public class RecordBattleLogData : RecordBase
	{
		//成员变量及属性定义
	#region 成员变量及属性定义
	public short version;
	
	/// <summary>
	/// The fields down to isDropAllianceTroop describe the main battle. Each private one is reached
	/// through a property whose setter flags its FieldId slot, and each keeps its value when a
	/// stream being read does not carry its id.
	/// </summary>
	private long playerId;
	
	private short battleId;
	
	private byte bVictory;
	
	private short fame_atk_win;
	
	private short fame_atk_lose;
	
	/// <summary>
	/// The lists are public and edited in place, which no setter can see, so after changing one
	/// call the matching Set...ListChanged method or the edit stays unflagged. Each list is written
	/// as an element count followed by each element's own Write output.
	/// </summary>
	public List<RecordIntValue> dropedTroopTypeList = new List<RecordIntValue>();
	
	public List<RecordIntValue> dropedTroopNumList = new List<RecordIntValue>();
	
	private byte dropedHeroType;
	
	private int dropedHeroLv;
	
	private int dropedHeroExp;
	
	private int dropedHeroLife;
	
	
	
	/// <summary>
	/// Written under id 22, the number FieldId gives it; a version-2 stream carries this value
	/// under id 12 instead, and ReadFromV2 maps it from there.
	/// </summary>
	private short heroGetExp;

	public List<RecordSkillInfo> skillInfoList = new List<RecordSkillInfo>();
	
	/// <summary>
	/// Id 16 on write and in ReadFromV1, but in ReadFromV2 id 16 means damageExtent and this value
	/// arrives as id 14, so the decoder Read picks decides which field a given id fills.
	/// </summary>
	private long lastBattleDefenderId;
	
	public List<RecordIntValue> dropedTroopLvList = new List<RecordIntValue>();
	
	private int damageExtent;
	
	private byte starNum;
	
	private int gold;
	
	private int energy;
	
	private byte isDropAllianceTroop;
	
	
	/// <summary>
	/// The challenge-prefixed fields mirror part of the main battle set under ids 25 to 35.
	/// ReadFromV2 has no case for any of them, so a version-2 stream skips their bytes and leaves
	/// these fields unchanged.
	/// </summary>
	private short challengeBattleId;
	
	private byte challengeBVictory;
	
	public List<RecordIntValue> challengeDropedTroopTypeList = new List<RecordIntValue>();
	
	public List<RecordIntValue> challengeDropedTroopNumList = new List<RecordIntValue>();
	
	private byte challengeDropedHeroType;
	
	private int challengeDropedHeroLv;
	
	public List<RecordSkillInfo> challengeSkillInfoList = new List<RecordSkillInfo>();
	
	private long challengeLastBattleDefenderId;
	
	public List<RecordIntValue> challengeDropedTroopLvList = new List<RecordIntValue>();
	
	private int challengeDamageExtent;
	
	private byte challengeIsDropAllianceTroop;
	
	
	private int battleTime;
	/// <summary>
	/// May be null; Write and GetFieldRmsDataLen both branch on that, and only ReadFromV1 ever
	/// loads it.
	/// </summary>
	private byte[] opDatas;
	
	
	
	/// <summary>
	/// Id 38, the last entry Write emits; only ReadFromV1 reads it back.
	/// </summary>
	public List<RecordDamagedBuilding> damagedBuildingList = new List<RecordDamagedBuilding>();
	
		
	/// <summary>
	/// Indexed by FieldId values, so it needs fieldCount (39) slots to reach damagedBuildingList at
	/// 38. Slots 12 to 15 have no FieldId name and no member of this class sets them.
	/// </summary>
	public bool[] IsFieldChanged = new bool[(int)FieldId.fieldCount];

	/// <summary>
	/// Field initializers have already created the empty lists when this body runs, so
	/// SetFieldNotChanged here only clears flags and changedType; assigning version first has no
	/// effect on the flags because version has no slot setter.
	/// </summary>
	public RecordBattleLogData()
	{
		version = 3;
		
		SetFieldNotChanged();
	}

	public long PlayerId
	{
		get { return playerId; }
		set 
		{ 
			// Every scalar setter follows this shape: the slot flag and isChanged are raised only
			// when the new value differs, while the assignment runs either way, so setting an
			// equal value leaves the record unflagged.
			if (this.playerId != value)
			{
				this.IsFieldChanged[(int)FieldId.playerId] = true;
                this.isChanged = true;
			}
			this.playerId = value; 
		}
	}

	public short BattleId
	{
		get { return battleId; }
		set 
		{ 
			if (this.battleId != value)
			{
				this.IsFieldChanged[(int)FieldId.battleId] = true;
                this.isChanged = true;
			}
			this.battleId = value; 
		}
	}

	public byte BVictory
	{
		get { return bVictory; }
		set 
		{ 
			if (this.bVictory != value)
			{
				this.IsFieldChanged[(int)FieldId.bVictory] = true;
                this.isChanged = true;
			}
			this.bVictory = value; 
		}
	}

	public short Fame_atk_win
	{
		get { return fame_atk_win; }
		set 
		{ 
			if (this.fame_atk_win != value)
			{
				this.IsFieldChanged[(int)FieldId.fame_atk_win] = true;
                this.isChanged = true;
			}
			this.fame_atk_win = value; 
		}
	}

	public short Fame_atk_lose
	{
		get { return fame_atk_lose; }
		set 
		{ 
			if (this.fame_atk_lose != value)
			{
				this.IsFieldChanged[(int)FieldId.fame_atk_lose] = true;
                this.isChanged = true;
			}
			this.fame_atk_lose = value; 
		}
	}
	
	
	

	
	/// <summary>
	/// Each list has such a method because adding to or removing from a public list bypasses change
	/// tracking. It flags the list's slot and isChanged but does not touch the elements' own flags.
	/// </summary>
	public void SetDropedTroopTypeListChanged()
	{
		this.IsFieldChanged[(int)FieldId.dropedTroopTypeList] = true;
		this.isChanged = true;
	}

	public void SetDropedTroopNumListChanged()
	{
		this.IsFieldChanged[(int)FieldId.dropedTroopNumList] = true;
		this.isChanged = true;
	}

	public byte DropedHeroType
	{
		get { return dropedHeroType; }
		set 
		{ 
			if (this.dropedHeroType != value)
			{
				this.IsFieldChanged[(int)FieldId.dropedHeroType] = true;
                this.isChanged = true;
			}
			this.dropedHeroType = value; 
		}
	}

	public int DropedHeroLv
	{
		get { return dropedHeroLv; }
		set 
		{ 
			if (this.dropedHeroLv != value)
			{
				this.IsFieldChanged[(int)FieldId.dropedHeroLv] = true;
                this.isChanged = true;
			}
			this.dropedHeroLv = value; 
		}
	}

	public int DropedHeroExp
	{
		get { return dropedHeroExp; }
		set 
		{ 
			if (this.dropedHeroExp != value)
			{
				this.IsFieldChanged[(int)FieldId.dropedHeroExp] = true;
                this.isChanged = true;
			}
			this.dropedHeroExp = value; 
		}
	}

	public int DropedHeroLife
	{
		get { return dropedHeroLife; }
		set 
		{ 
			if (this.dropedHeroLife != value)
			{
				this.IsFieldChanged[(int)FieldId.dropedHeroLife] = true;
                this.isChanged = true;
			}
			this.dropedHeroLife = value; 
		}
	}
    

    public short HeroGetExp
    {
        get { return heroGetExp; }
        set 
        { 
            if (this.heroGetExp != value)
            {
                this.IsFieldChanged[(int)FieldId.heroGetExp] = true;
                this.isChanged = true;
            }
            this.heroGetExp = value; 
        }
    }
	
	public void SetSkillInfoListChanged()
	{
		this.IsFieldChanged[(int)FieldId.skillInfoList] = true;
		this.isChanged = true;
	}

	public long LastBattleDefenderId
	{
		get { return lastBattleDefenderId; }
		set 
		{ 
			if (this.lastBattleDefenderId != value)
			{
				this.IsFieldChanged[(int)FieldId.lastBattleDefenderId] = true;
                this.isChanged = true;
			}
			this.lastBattleDefenderId = value; 
		}
	}
	
	public void SetDropedTroopLvListChanged()
	{
		this.IsFieldChanged[(int)FieldId.dropedTroopLvList] = true;
		this.isChanged = true;
	}

	public int DamageExtent
	{
		get { return damageExtent; }
		set 
		{ 
			if (this.damageExtent != value)
			{
				this.IsFieldChanged[(int)FieldId.damageExtent] = true;
                this.isChanged = true;
			}
			this.damageExtent = value; 
		}
	}

	public byte StarNum
	{
		get { return starNum; }
		set 
		{ 
			if (this.starNum != value)
			{
				this.IsFieldChanged[(int)FieldId.starNum] = true;
                this.isChanged = true;
			}
			this.starNum = value; 
		}
	}

	public int Gold
	{
		get { return gold; }
		set 
		{ 
			if (this.gold != value)
			{
				this.IsFieldChanged[(int)FieldId.gold] = true;
                this.isChanged = true;
			}
			this.gold = value; 
		}
	}

	public int Energy
	{
		get { return energy; }
		set 
		{ 
			if (this.energy != value)
			{
				this.IsFieldChanged[(int)FieldId.energy] = true;
                this.isChanged = true;
			}
			this.energy = value; 
		}
	}

	public byte IsDropAllianceTroop
	{
		get { return isDropAllianceTroop; }
		set 
		{ 
			if (this.isDropAllianceTroop != value)
			{
				this.IsFieldChanged[(int)FieldId.isDropAllianceTroop] = true;
                this.isChanged = true;
			}
			this.isDropAllianceTroop = value; 
		}
	}
	
	
    

	/// <summary>
	/// Setters from here on flag ids 25 to 35, the challenge range of FieldId.
	/// </summary>
	public short ChallengeBattleId
	{
		get { return challengeBattleId; }
		set 
		{ 
			if (this.challengeBattleId != value)
			{
				this.IsFieldChanged[(int)FieldId.challengeBattleId] = true;
                this.isChanged = true;
			}
			this.challengeBattleId = value; 
		}
	}

	public byte ChallengeBVictory
	{
		get { return challengeBVictory; }
		set 
		{ 
			if (this.challengeBVictory != value)
			{
				this.IsFieldChanged[(int)FieldId.challengeBVictory] = true;
                this.isChanged = true;
			}
			this.challengeBVictory = value; 
		}
	}
	
	public void SetChallengeDropedTroopTypeListChanged()
	{
		this.IsFieldChanged[(int)FieldId.challengeDropedTroopTypeList] = true;
		this.isChanged = true;
	}

	public void SetChallengeDropedTroopNumListChanged()
	{
		this.IsFieldChanged[(int)FieldId.challengeDropedTroopNumList] = true;
		this.isChanged = true;
	}

	public byte ChallengeDropedHeroType
	{
		get { return challengeDropedHeroType; }
		set 
		{ 
			if (this.challengeDropedHeroType != value)
			{
				this.IsFieldChanged[(int)FieldId.challengeDropedHeroType] = true;
                this.isChanged = true;
			}
			this.challengeDropedHeroType = value; 
		}
	}

	public int ChallengeDropedHeroLv
	{
		get { return challengeDropedHeroLv; }
		set 
		{ 
			if (this.challengeDropedHeroLv != value)
			{
				this.IsFieldChanged[(int)FieldId.challengeDropedHeroLv] = true;
                this.isChanged = true;
			}
			this.challengeDropedHeroLv = value; 
		}
	}
	
	public void SetChallengeSkillInfoListChanged()
	{
		this.IsFieldChanged[(int)FieldId.challengeSkillInfoList] = true;
		this.isChanged = true;
	}

	public long ChallengeLastBattleDefenderId
	{
		get { return challengeLastBattleDefenderId; }
		set 
		{ 
			if (this.challengeLastBattleDefenderId != value)
			{
				this.IsFieldChanged[(int)FieldId.challengeLastBattleDefenderId] = true;
                this.isChanged = true;
			}
			this.challengeLastBattleDefenderId = value; 
		}
	}
	
	public void SetChallengeDropedTroopLvListChanged()
	{
		this.IsFieldChanged[(int)FieldId.challengeDropedTroopLvList] = true;
		this.isChanged = true;
	}

	public int ChallengeDamageExtent
	{
		get { return challengeDamageExtent; }
		set 
		{ 
			if (this.challengeDamageExtent != value)
			{
				this.IsFieldChanged[(int)FieldId.challengeDamageExtent] = true;
                this.isChanged = true;
			}
			this.challengeDamageExtent = value; 
		}
	}

	public byte ChallengeIsDropAllianceTroop
	{
		get { return challengeIsDropAllianceTroop; }
		set 
		{ 
			if (this.challengeIsDropAllianceTroop != value)
			{
				this.IsFieldChanged[(int)FieldId.challengeIsDropAllianceTroop] = true;
                this.isChanged = true;
			}
			this.challengeIsDropAllianceTroop = value; 
		}
	}
	
	
    

	public int BattleTime
	{
		get { return battleTime; }
		set 
		{ 
			if (this.battleTime != value)
			{
				this.IsFieldChanged[(int)FieldId.battleTime] = true;
                this.isChanged = true;
			}
			this.battleTime = value; 
		}
	}

	public byte[] OpDatas
	{
		// Returns the stored array itself, so a caller that changes its bytes changes this
		// record's data without raising any flag.
		get { return opDatas; }
		set 
		{ 
			// For an array this is a reference comparison: assigning a different array with equal
			// contents still raises the flag, while editing the current array in place raises
			// nothing.
			if (this.opDatas != value)
			{
				this.IsFieldChanged[(int)FieldId.opDatas] = true;
                this.isChanged = true;
			}
			this.opDatas = value; 
		}
	}
	
	
	public void SetDamagedBuildingListChanged()
	{
		this.IsFieldChanged[(int)FieldId.damagedBuildingList] = true;
		this.isChanged = true;
	}

	/// <summary>
	/// Clears this record's own flags, then the flags of every element in all nine lists, so the
	/// whole tree counts as unchanged afterwards; no value or list content is cleared.
	/// </summary>
	public override void SetFieldNotChanged()
	{
		//设置整个data为没有变动
		for (int i = 0; i < this.IsFieldChanged.Length; ++i)
		{
			this.IsFieldChanged[i] = false;
		}

		this.isChanged = false;

		// Reset along with the flags, so a cleared record reports unknown rather than a leftover
		// change type.
		this.changedType = MsgDataChangedType.unknown;

		
		//遍历设置list里每个data为未改变
		foreach (var data in dropedTroopTypeList)
		{
			 // Elements are cleared through their own SetFieldNotChanged, so an element added to a
			 // list after this call keeps whatever flags it arrived with.
			 data.SetFieldNotChanged();
		}

		//遍历设置list里每个data为未改变
		foreach (var data in dropedTroopNumList)
		{
			 data.SetFieldNotChanged();
		}

		//遍历设置list里每个data为未改变
		foreach (var data in skillInfoList)
		{
			 data.SetFieldNotChanged();
		}

		//遍历设置list里每个data为未改变
		foreach (var data in dropedTroopLvList)
		{
			 data.SetFieldNotChanged();
		}

		//遍历设置list里每个data为未改变
		foreach (var data in damagedBuildingList)
		{
			 data.SetFieldNotChanged();
		}
		
		

		//遍历设置list里每个data为未改变
		foreach (var data in challengeDropedTroopTypeList)
		{
			 data.SetFieldNotChanged();
		}

		//遍历设置list里每个data为未改变
		foreach (var data in challengeDropedTroopNumList)
		{
			 data.SetFieldNotChanged();
		}

		//遍历设置list里每个data为未改变
		foreach (var data in challengeSkillInfoList)
		{
			 data.SetFieldNotChanged();
		}

		//遍历设置list里每个data为未改变
		foreach (var data in challengeDropedTroopLvList)
		{
			 data.SetFieldNotChanged();
		}
		
	}



	/// <summary>
	/// No macro is tied to this record; any caller gets null and has to handle that.
	/// </summary>
	public override AbstractMacro GetMacro()
	{
		return null;
	}

    /// <summary>
    /// Reports RecordType.RecordBattleLogData as the kind of this record.
    /// </summary>
    public override RecordType recordType
    {
        get { return RecordType.RecordBattleLogData; }
    }
	#endregion

		//序列化与BL代码
	#region 序列化与BL代码


    public virtual void Serialize(MemoryStream stream)
	{
		// Serialize and DeSerialize add nothing to Write and Read; being virtual, they let a
		// subclass wrap the same format.
		Write(stream);
	}

    public virtual void DeSerialize(MemoryStream stream)
    {
		Read(stream);        
    }

	//写入
	public void Write(MemoryStream stream)
	{
        // The leading int is the byte count of everything after it. GetLocalRmsDatLen counts the
        // version entry as 5 + 2 bytes, equal to the byte 0, int 2 and short version written next,
        // so Read can subtract those 7 bytes from this total.
        RecordHelper.WriteInt(stream, GetLocalRmsDatLen());
		// This byte is the id of the version entry, FieldId.version being 0; Read takes it back as
		// unknown and discards it.
		RecordHelper.WriteByte(stream, 0);	//unknown
		
		// Length of the version payload, one short. Read adds this value to its count, so it must
		// stay equal to the bytes the version takes.
		RecordHelper.WriteInt(stream, 2);
		RecordHelper.WriteShort(stream, version);

		// Reused for each list below: 4 for the element count plus each element's
		// GetLocalRmsDatLen, the same sum GetFieldRmsDataLen computes for that list.
		int dataLen = 0;
        // Each scalar entry is an id byte, an int length equal to the payload size, then the
        // payload; playerId, for example, takes 1 + 4 + 8 = 13 bytes, the 5 + 8 that
        // GetFieldRmsDataLen gives it.
        RecordHelper.WriteByte(stream, 1);
        RecordHelper.WriteInt(stream, 8);
        RecordHelper.WriteInt64(stream, this.playerId);
        RecordHelper.WriteByte(stream, 2);
        RecordHelper.WriteInt(stream, 2);
        RecordHelper.WriteInt16(stream, this.battleId);
        RecordHelper.WriteByte(stream, 3);
        RecordHelper.WriteInt(stream, 1);
        RecordHelper.WriteByte(stream, this.bVictory);
        RecordHelper.WriteByte(stream, 4);
        RecordHelper.WriteInt(stream, 2);
        RecordHelper.WriteInt16(stream, this.fame_atk_win);
        RecordHelper.WriteByte(stream, 5);
        RecordHelper.WriteInt(stream, 2);
        RecordHelper.WriteInt16(stream, this.fame_atk_lose);

        // A list entry is the id, the length computed below, the count, then each element; an
        // empty list is written as id, length 4 and count 0, nine bytes in all.
        RecordHelper.WriteByte(stream, 6);
        dataLen = 4;
        for (int i = 0; i < this.dropedTroopTypeList.Count; i++)
        {
            dataLen += this.dropedTroopTypeList[i].GetLocalRmsDatLen();
        }

        // This length covers the count int written next as well as the elements, so an empty list
        // stores 4.
        RecordHelper.WriteInt(stream, dataLen);
        RecordHelper.WriteInt(stream, this.dropedTroopTypeList.Count);
        for (int i = 0; i < this.dropedTroopTypeList.Count; i++)
        {
            RecordIntValue rec =  this.dropedTroopTypeList[i];
            rec.Write(stream);
        }

        RecordHelper.WriteByte(stream, 7);
        dataLen = 4;
        for (int i = 0; i < this.dropedTroopNumList.Count; i++)
        {
            dataLen += this.dropedTroopNumList[i].GetLocalRmsDatLen();
        }

        RecordHelper.WriteInt(stream, dataLen);
        RecordHelper.WriteInt(stream, this.dropedTroopNumList.Count);
        for (int i = 0; i < this.dropedTroopNumList.Count; i++)
        {
            RecordIntValue rec =  this.dropedTroopNumList[i];
            rec.Write(stream);
        }
        
        RecordHelper.WriteByte(stream, 8);
        RecordHelper.WriteInt(stream, 1);
        RecordHelper.WriteByte(stream, this.dropedHeroType);
        RecordHelper.WriteByte(stream, 9);
        RecordHelper.WriteInt(stream, 4);
        RecordHelper.WriteInt32(stream, this.dropedHeroLv);
        RecordHelper.WriteByte(stream, 10);
        RecordHelper.WriteInt(stream, 4);
        RecordHelper.WriteInt32(stream, this.dropedHeroExp);
        RecordHelper.WriteByte(stream, 11);
        RecordHelper.WriteInt(stream, 4);
        RecordHelper.WriteInt32(stream, this.dropedHeroLife);
        // Ids jump from 11 to 22 here, no id from 12 to 15 is ever written, and the ids that
        // follow are not in ascending order; both readers accept any order because they dispatch
        // each entry through a switch.
        RecordHelper.WriteByte(stream, 22);
        RecordHelper.WriteInt(stream, 2);
        RecordHelper.WriteInt16(stream, this.heroGetExp);
        RecordHelper.WriteByte(stream, 23);
        dataLen = 4;
        for (int i = 0; i < this.skillInfoList.Count; i++)
        {
            dataLen += this.skillInfoList[i].GetLocalRmsDatLen();
        }

        RecordHelper.WriteInt(stream, dataLen);
        RecordHelper.WriteInt(stream, this.skillInfoList.Count);
        for (int i = 0; i < this.skillInfoList.Count; i++)
        {
            RecordSkillInfo rec =  this.skillInfoList[i];
            rec.Write(stream);
        }
        
        // While version is not 2, Read sends the stream to ReadFromV1, which maps id 16 back to
        // lastBattleDefenderId; ReadFromV2 would load this entry into damageExtent instead.
        RecordHelper.WriteByte(stream, 16);
        RecordHelper.WriteInt(stream, 8);
        RecordHelper.WriteInt64(stream, this.lastBattleDefenderId);

        RecordHelper.WriteByte(stream, 17);
        dataLen = 4;
        for (int i = 0; i < this.dropedTroopLvList.Count; i++)
        {
            dataLen += this.dropedTroopLvList[i].GetLocalRmsDatLen();
        }

        RecordHelper.WriteInt(stream, dataLen);
        RecordHelper.WriteInt(stream, this.dropedTroopLvList.Count);
        for (int i = 0; i < this.dropedTroopLvList.Count; i++)
        {
            RecordIntValue rec =  this.dropedTroopLvList[i];
            rec.Write(stream);
        }
        
        RecordHelper.WriteByte(stream, 18);
        RecordHelper.WriteInt(stream, 4);
        RecordHelper.WriteInt32(stream, this.damageExtent);
        RecordHelper.WriteByte(stream, 19);
        RecordHelper.WriteInt(stream, 1);
        RecordHelper.WriteByte(stream, this.starNum);
        RecordHelper.WriteByte(stream, 20);
        RecordHelper.WriteInt(stream, 4);
        RecordHelper.WriteInt32(stream, this.gold);
        RecordHelper.WriteByte(stream, 21);
        RecordHelper.WriteInt(stream, 4);
        RecordHelper.WriteInt32(stream, this.energy);
        RecordHelper.WriteByte(stream, 24);
        RecordHelper.WriteInt(stream, 1);
        RecordHelper.WriteByte(stream, this.isDropAllianceTroop);
        // The challenge block starts at id 25 and runs to id 35, with id 34 written between 30 and
        // 31.
        RecordHelper.WriteByte(stream, 25);
        RecordHelper.WriteInt(stream, 2);
        RecordHelper.WriteInt16(stream, this.challengeBattleId);
        RecordHelper.WriteByte(stream, 26);
        RecordHelper.WriteInt(stream, 1);
        RecordHelper.WriteByte(stream, this.challengeBVictory);

        RecordHelper.WriteByte(stream, 27);
        dataLen = 4;
        for (int i = 0; i < this.challengeDropedTroopTypeList.Count; i++)
        {
            dataLen += this.challengeDropedTroopTypeList[i].GetLocalRmsDatLen();
        }

        RecordHelper.WriteInt(stream, dataLen);
        RecordHelper.WriteInt(stream, this.challengeDropedTroopTypeList.Count);
        for (int i = 0; i < this.challengeDropedTroopTypeList.Count; i++)
        {
            RecordIntValue rec =  this.challengeDropedTroopTypeList[i];
            rec.Write(stream);
        }

        RecordHelper.WriteByte(stream, 28);
        dataLen = 4;
        for (int i = 0; i < this.challengeDropedTroopNumList.Count; i++)
        {
            dataLen += this.challengeDropedTroopNumList[i].GetLocalRmsDatLen();
        }

        RecordHelper.WriteInt(stream, dataLen);
        RecordHelper.WriteInt(stream, this.challengeDropedTroopNumList.Count);
        for (int i = 0; i < this.challengeDropedTroopNumList.Count; i++)
        {
            RecordIntValue rec =  this.challengeDropedTroopNumList[i];
            rec.Write(stream);
        }
        
        RecordHelper.WriteByte(stream, 29);
        RecordHelper.WriteInt(stream, 1);
        RecordHelper.WriteByte(stream, this.challengeDropedHeroType);
        RecordHelper.WriteByte(stream, 30);
        RecordHelper.WriteInt(stream, 4);
        RecordHelper.WriteInt32(stream, this.challengeDropedHeroLv);
        RecordHelper.WriteByte(stream, 34);
        dataLen = 4;
        for (int i = 0; i < this.challengeSkillInfoList.Count; i++)
        {
            dataLen += this.challengeSkillInfoList[i].GetLocalRmsDatLen();
        }

        RecordHelper.WriteInt(stream, dataLen);
        RecordHelper.WriteInt(stream, this.challengeSkillInfoList.Count);
        for (int i = 0; i < this.challengeSkillInfoList.Count; i++)
        {
            RecordSkillInfo rec =  this.challengeSkillInfoList[i];
            rec.Write(stream);
        }
        
        RecordHelper.WriteByte(stream, 31);
        RecordHelper.WriteInt(stream, 8);
        RecordHelper.WriteInt64(stream, this.challengeLastBattleDefenderId);

        RecordHelper.WriteByte(stream, 32);
        dataLen = 4;
        for (int i = 0; i < this.challengeDropedTroopLvList.Count; i++)
        {
            dataLen += this.challengeDropedTroopLvList[i].GetLocalRmsDatLen();
        }

        RecordHelper.WriteInt(stream, dataLen);
        RecordHelper.WriteInt(stream, this.challengeDropedTroopLvList.Count);
        for (int i = 0; i < this.challengeDropedTroopLvList.Count; i++)
        {
            RecordIntValue rec =  this.challengeDropedTroopLvList[i];
            rec.Write(stream);
        }
        
        RecordHelper.WriteByte(stream, 33);
        RecordHelper.WriteInt(stream, 4);
        RecordHelper.WriteInt32(stream, this.challengeDamageExtent);
        RecordHelper.WriteByte(stream, 35);
        RecordHelper.WriteInt(stream, 1);
        RecordHelper.WriteByte(stream, this.challengeIsDropAllianceTroop);
        // battleTime is id 36; ReadFromV1 is the only reader with a case for it.
        RecordHelper.WriteByte(stream, 36);
        RecordHelper.WriteInt(stream, 4);
        RecordHelper.WriteInt32(stream, this.battleTime);

        RecordHelper.WriteByte(stream, 37);
        // With data, the length is the array length and the bytes go through WriteBytes; with
        // null, two zero ints follow the id. ReadFromV1 loads this entry with ReadBytes without
        // using the length, so both branches must produce what ReadBytes expects.
        if (null != this.opDatas)
        {
            RecordHelper.WriteInt(stream, this.opDatas.Length);
            RecordHelper.WriteBytes(stream, this.opDatas);
        }
        else
        {
            RecordHelper.WriteInt(stream, 0);
            RecordHelper.WriteInt(stream, 0);
        }
        
        // The damaged building list is written last, with the same count-then-elements layout as
        // the other lists.
        RecordHelper.WriteByte(stream, 38);
        dataLen = 4;
        for (int i = 0; i < this.damagedBuildingList.Count; i++)
        {
            dataLen += this.damagedBuildingList[i].GetLocalRmsDatLen();
        }

        RecordHelper.WriteInt(stream, dataLen);
        RecordHelper.WriteInt(stream, this.damagedBuildingList.Count);
        for (int i = 0; i < this.damagedBuildingList.Count; i++)
        {
            RecordDamagedBuilding rec =  this.damagedBuildingList[i];
            rec.Write(stream);
        }
        
	}

	//读取
	public void Read(MemoryStream stream)
	{
        // The byte count of the version entry and all fields that follow, as Write put it out.
        int datLen = RecordHelper.ReadInt(stream);
        int readLen = 0;
        // The id byte of the version entry; its value is not checked.
        int unknown = RecordHelper.ReadByte(stream);
        readLen += 1;
        int innerLen = RecordHelper.ReadInt(stream);
        readLen += 4;
        // The version is always read as a short, but readLen below adds innerLen, so the remaining
        // length comes out right only when innerLen is 2.
        short innerVersion = RecordHelper.ReadShort(stream);
        readLen += innerLen;

        // A stored version of 2 goes to ReadFromV2, except on the MM platform, which always uses
        // ReadFromV1; any other version, including the 3 this class writes, also goes to
        // ReadFromV1. For an empty record's leading 290, the decoder gets 290 - 7 = 283 bytes.
        if (innerVersion == 2 && PlatformManager.CurrentPlatform != PlatformManager.PlatformTypeDefine.MM)
        {
            ReadFromV2(stream, datLen-readLen);
        }
        else
            ReadFromV1(stream, datLen-readLen);
	}

    /// <summary>
    /// Decodes the layout Write produces, keyed by FieldId numbers. length is the byte count after
    /// the version entry. Known ids overwrite their field, unknown ids are skipped, and fields
    /// whose id never appears keep their current values.
    /// </summary>
    void ReadFromV1(MemoryStream stream, int length)
    {
        int readLen = 0;
        // Each pass counts 1 + 4 + fieldLen bytes, and the loop ends once the declared lengths
        // reach length. This works only if each known case consumes exactly fieldLen bytes,
        // because the stream position is never checked against readLen.
        while (readLen < length)
        {
            int fid = RecordHelper.ReadByte(stream);
            readLen++;
            // The payload size Write stored; known cases read their payload by its type and use
            // this value only in the readLen count.
            int fieldLen = RecordHelper.ReadInt(stream);
            readLen += 4;
            int count = 0;
            switch (fid)
            {
                case 1:
                this.playerId = RecordHelper.ReadInt64(stream);
                break;
                case 2:
                this.battleId = RecordHelper.ReadInt16(stream);
                break;
                case 3:
                this.bVictory = RecordHelper.ReadByte(stream);
                break;
                case 4:
                this.fame_atk_win = RecordHelper.ReadInt16(stream);
                break;
                case 5:
                this.fame_atk_lose = RecordHelper.ReadInt16(stream);
                break;
                
                case 6:
                // A list is cleared before it is refilled, so a list entry replaces the current
                // contents instead of appending to them, and a list whose id is absent keeps its
                // old elements.
                this.dropedTroopTypeList.Clear();
                count = RecordHelper.ReadInt(stream);
                // Reads count elements, each through the element type's own Read; a count of zero
                // or less reads none and leaves the list empty.
                for (int i = 0; i < count; i++)
                {
                    RecordIntValue rec = new RecordIntValue();
                    rec.Read(stream);
                    this.dropedTroopTypeList.Add(rec);
                }
                break;

                case 7:
                this.dropedTroopNumList.Clear();
                count = RecordHelper.ReadInt(stream);
                for (int i = 0; i < count; i++)
                {
                    RecordIntValue rec = new RecordIntValue();
                    rec.Read(stream);
                    this.dropedTroopNumList.Add(rec);
                }
                break;

                case 8:
                this.dropedHeroType = RecordHelper.ReadByte(stream);
                break;
                case 9:
                this.dropedHeroLv = RecordHelper.ReadInt32(stream);
                break;
                case 10:
                this.dropedHeroExp = RecordHelper.ReadInt32(stream);
                break;
                case 11:
                this.dropedHeroLife = RecordHelper.ReadInt32(stream);
                break;
                
                case 22:
                this.heroGetExp = RecordHelper.ReadInt16(stream);
                break;
                case 23:
                this.skillInfoList.Clear();
                count = RecordHelper.ReadInt(stream);
                for (int i = 0; i < count; i++)
                {
                    RecordSkillInfo rec = new RecordSkillInfo();
                    rec.Read(stream);
                    this.skillInfoList.Add(rec);
                }
                break;
                case 16:
                this.lastBattleDefenderId = RecordHelper.ReadInt64(stream);
                break;
                case 17:
                this.dropedTroopLvList.Clear();
                count = RecordHelper.ReadInt(stream);
                for (int i = 0; i < count; i++)
                {
                    RecordIntValue rec = new RecordIntValue();
                    rec.Read(stream);
                    this.dropedTroopLvList.Add(rec);
                }
                break;
                case 18:
                this.damageExtent = RecordHelper.ReadInt32(stream);
                break;
                case 19:
                this.starNum = RecordHelper.ReadByte(stream);
                break;
                case 20:
                this.gold = RecordHelper.ReadInt32(stream);
                break;
                case 21:
                this.energy = RecordHelper.ReadInt32(stream);
                break;
                case 24:
                this.isDropAllianceTroop = RecordHelper.ReadByte(stream);
                break;
                case 38:
                this.damagedBuildingList.Clear();
                count = RecordHelper.ReadInt(stream);
                for (int i = 0; i < count; i++)
                {
                    RecordDamagedBuilding rec = new RecordDamagedBuilding();
                    rec.Read(stream);
                    this.damagedBuildingList.Add(rec);
                }
                break;
                
                case 25:
                this.challengeBattleId = RecordHelper.ReadInt16(stream);
                break;
                case 26:
                this.challengeBVictory = RecordHelper.ReadByte(stream);
                break;

                case 27:
                this.challengeDropedTroopTypeList.Clear();
                count = RecordHelper.ReadInt(stream);
                for (int i = 0; i < count; i++)
                {
                    RecordIntValue rec = new RecordIntValue();
                    rec.Read(stream);
                    this.challengeDropedTroopTypeList.Add(rec);
                }
                break;

                case 28:
                this.challengeDropedTroopNumList.Clear();
                count = RecordHelper.ReadInt(stream);
                for (int i = 0; i < count; i++)
                {
                    RecordIntValue rec = new RecordIntValue();
                    rec.Read(stream);
                    this.challengeDropedTroopNumList.Add(rec);
                }
                break;

                case 29:
                this.challengeDropedHeroType = RecordHelper.ReadByte(stream);
                break;
                case 30:
                this.challengeDropedHeroLv = RecordHelper.ReadInt32(stream);
                break;
                case 34:
                this.challengeSkillInfoList.Clear();
                count = RecordHelper.ReadInt(stream);
                for (int i = 0; i < count; i++)
                {
                    RecordSkillInfo rec = new RecordSkillInfo();
                    rec.Read(stream);
                    this.challengeSkillInfoList.Add(rec);
                }
                break;
                case 31:
                this.challengeLastBattleDefenderId = RecordHelper.ReadInt64(stream);
                break;
                case 32:
                this.challengeDropedTroopLvList.Clear();
                count = RecordHelper.ReadInt(stream);
                for (int i = 0; i < count; i++)
                {
                    RecordIntValue rec = new RecordIntValue();
                    rec.Read(stream);
                    this.challengeDropedTroopLvList.Add(rec);
                }
                break;
                case 33:
                this.challengeDamageExtent = RecordHelper.ReadInt32(stream);
                break;
                case 35:
                this.challengeIsDropAllianceTroop = RecordHelper.ReadByte(stream);
                break;
                
                case 36:
                this.battleTime = RecordHelper.ReadInt32(stream);
                break;
                case 37:
                // ReadBytes takes no length, so how many bytes it consumes follows from the stream
                // layout rather than from fieldLen.
                this.opDatas = RecordHelper.ReadBytes(stream);
                break;
                // Unknown ids, including 0 and 12 to 15, are skipped one byte at a time for
                // fieldLen bytes, which lets a stream carrying ids this switch does not know still
                // load.
                default:
                for (int i = 0; i < fieldLen; i++)
                {
                    RecordHelper.ReadByte(stream);
                }
                break;
            }
            // Added after the switch for every id, known or not, so readLen tracks the declared
            // lengths rather than the bytes actually read.
            readLen += fieldLen;
        }
        
    }

    /// <summary>
    /// Decodes the version-2 layout given by FiledIdVersion2. Ids 1 to 11 match FieldId, but 12 to
    /// 20 are numbered differently, so id 16 here fills damageExtent rather than
    /// lastBattleDefenderId; the loop, the skipping and the length count work as in ReadFromV1.
    /// </summary>
    void ReadFromV2(MemoryStream stream, int length)
    {
        int readLen = 0;
        while (readLen < length)
        {
            int fid = RecordHelper.ReadByte(stream);
            readLen++;
            int fieldLen = RecordHelper.ReadInt(stream);
            readLen += 4;
            int count = 0;
            switch (fid)
            {
                case 1:
                this.playerId = RecordHelper.ReadInt64(stream);
                break;
                case 2:
                this.battleId = RecordHelper.ReadInt16(stream);
                break;
                case 3:
                this.bVictory = RecordHelper.ReadByte(stream);
                break;
                case 4:
                this.fame_atk_win = RecordHelper.ReadInt16(stream);
                break;
                case 5:
                this.fame_atk_lose = RecordHelper.ReadInt16(stream);
                break;
                
                case 6:
                this.dropedTroopTypeList.Clear();
                count = RecordHelper.ReadInt(stream);
                for (int i = 0; i < count; i++)
                {
                    RecordIntValue rec = new RecordIntValue();
                    rec.Read(stream);
                    this.dropedTroopTypeList.Add(rec);
                }
                break;

                case 7:
                this.dropedTroopNumList.Clear();
                count = RecordHelper.ReadInt(stream);
                for (int i = 0; i < count; i++)
                {
                    RecordIntValue rec = new RecordIntValue();
                    rec.Read(stream);
                    this.dropedTroopNumList.Add(rec);
                }
                break;

                case 8:
                this.dropedHeroType = RecordHelper.ReadByte(stream);
                break;
                case 9:
                this.dropedHeroLv = RecordHelper.ReadInt32(stream);
                break;
                case 10:
                this.dropedHeroExp = RecordHelper.ReadInt32(stream);
                break;
                case 11:
                this.dropedHeroLife = RecordHelper.ReadInt32(stream);
                break;
                
                // Ids 12 to 15 carry heroGetExp, skillInfoList, lastBattleDefenderId and
                // dropedTroopLvList in this layout; ReadFromV1 skips these ids.
                case 12:
                this.heroGetExp = RecordHelper.ReadInt16(stream);
                break;
                case 13:
                this.skillInfoList.Clear();
                count = RecordHelper.ReadInt(stream);
                for (int i = 0; i < count; i++)
                {
                    RecordSkillInfo rec = new RecordSkillInfo();
                    rec.Read(stream);
                    this.skillInfoList.Add(rec);
                }
                break;
                case 14:
                this.lastBattleDefenderId = RecordHelper.ReadInt64(stream);
                break;
                case 15:
                this.dropedTroopLvList.Clear();
                count = RecordHelper.ReadInt(stream);
                for (int i = 0; i < count; i++)
                {
                    RecordIntValue rec = new RecordIntValue();
                    rec.Read(stream);
                    this.dropedTroopLvList.Add(rec);
                }
                break;
                case 16:
                this.damageExtent = RecordHelper.ReadInt32(stream);
                break;
                case 17:
                this.starNum = RecordHelper.ReadByte(stream);
                break;
                case 18:
                this.gold = RecordHelper.ReadInt32(stream);
                break;
                case 19:
                this.energy = RecordHelper.ReadInt32(stream);
                break;
                case 20:
                this.isDropAllianceTroop = RecordHelper.ReadByte(stream);
                break;

                // Every id above 20, including the whole challenge block, battleTime, opDatas and
                // damagedBuildingList, lands here and is skipped, so a version-2 load never
                // changes those fields.
                default:
                for (int i = 0; i < fieldLen; i++)
                {
                    RecordHelper.ReadByte(stream);
                }
                break;
            }
            // As in ReadFromV1, the declared length is counted whether or not the case read that
            // many bytes.
            readLen += fieldLen;
        }
    }
	
	
	

	//获取特定成员rms序列化需要的空间数量
	private int GetFieldRmsDataLen(FieldId fieldId)
	{
		// Returns the full size, header included, that Write emits for one entry; an id with no
		// case below, such as fieldCount, gets only the 5-byte header.
		int dataLen = 5;	//字段ID1字节 + 字段长度4字节

		switch (fieldId)
		{
			// The version entry is counted like any other field: 5 + 2 = 7, matching the byte, int
			// and short Write puts before playerId.
			case FieldId.version:
                dataLen += 2;
				break;

			case FieldId.playerId:
                dataLen += 8;
				break;

			case FieldId.battleId:
                dataLen += 2;
				break;

			case FieldId.bVictory:
                dataLen += 1;
				break;

			case FieldId.fame_atk_win:
                dataLen += 2;
				break;

			case FieldId.fame_atk_lose:
                dataLen += 2;
				break;
				
			// A list costs 4 for its count plus each element's GetLocalRmsDatLen; with two
			// elements of 10 bytes each that is 5 + 4 + 20 = 29, and 24 of it is the length Write
			// stores.
			case FieldId.dropedTroopTypeList:
				dataLen += 4;
				foreach(var item in this.dropedTroopTypeList)
				{
					dataLen += item.GetLocalRmsDatLen();
				}
                break;

            case FieldId.dropedTroopNumList:
                dataLen += 4;
                foreach (var item in this.dropedTroopNumList)
                {
                    dataLen += item.GetLocalRmsDatLen();
                }
                break;

			case FieldId.dropedHeroType:
                dataLen += 1;
				break;

			case FieldId.dropedHeroLv:
                dataLen += 4;
				break;

			case FieldId.dropedHeroExp:
                dataLen += 4;
				break;

			case FieldId.dropedHeroLife:
                dataLen += 4;
				break;

			case FieldId.lastBattleDefenderId:
                dataLen += 8;
				break;

			case FieldId.dropedTroopLvList:
				dataLen += 4;
				foreach(var item in this.dropedTroopLvList)
				{
					dataLen += item.GetLocalRmsDatLen();
				}
                break;

			case FieldId.damageExtent:
                dataLen += 4;
				break;

			case FieldId.starNum:
                dataLen += 1;
				break;

			case FieldId.gold:
                dataLen += 4;
				break;

			case FieldId.energy:
                dataLen += 4;
				break;

            case FieldId.heroGetExp:
                dataLen += 2;
                break;

			case FieldId.skillInfoList:
				dataLen += 4;
				foreach(var item in this.skillInfoList)
				{
					dataLen += item.GetLocalRmsDatLen();
				}
                break;

			case FieldId.isDropAllianceTroop:
                dataLen += 1;
				break;

			case FieldId.challengeBattleId:
                dataLen += 2;
				break;

			case FieldId.challengeBVictory:
                dataLen += 1;
				break;
				
			case FieldId.challengeDropedTroopTypeList:
				dataLen += 4;
				foreach(var item in this.challengeDropedTroopTypeList)
				{
					dataLen += item.GetLocalRmsDatLen();
				}
                break;

			case FieldId.challengeDropedTroopNumList:
				dataLen += 4;
				foreach(var item in this.challengeDropedTroopNumList)
				{
					dataLen += item.GetLocalRmsDatLen();
				}
                break;

			case FieldId.challengeDropedHeroType:
                dataLen += 1;
				break;

			case FieldId.challengeDropedHeroLv:
                dataLen += 4;
				break;

			case FieldId.challengeLastBattleDefenderId:
                dataLen += 8;
				break;

			case FieldId.challengeDropedTroopLvList:
				dataLen += 4;
				foreach(var item in this.challengeDropedTroopLvList)
				{
					dataLen += item.GetLocalRmsDatLen();
				}
                break;

			case FieldId.challengeDamageExtent:
                dataLen += 4;
				break;
			
			case FieldId.challengeSkillInfoList:
				dataLen += 4;
				foreach(var item in this.challengeSkillInfoList)
				{
					dataLen += item.GetLocalRmsDatLen();
				}
                break;

			case FieldId.challengeIsDropAllianceTroop:
                dataLen += 1;
				break;
				
			case FieldId.battleTime:
                dataLen += 4;
				break;

			// A null array adds nothing, so the entry counts as 5 bytes; a 100-byte array gives 5
			// + 100 = 105.
			case FieldId.opDatas:
                if (null != opDatas)
				    dataLen += this.opDatas.Length;
				break;

			case FieldId.damagedBuildingList:
				dataLen += 4;
				foreach(var item in this.damagedBuildingList)
				{
					dataLen += item.GetLocalRmsDatLen();
				}
                break;

		}

		return dataLen;
	}

	//获取本data rms序列化需要的数据长度，不需要指定field id
	public int GetLocalRmsDatLen()
	{
		// The total walks every FieldId value except fieldCount, including version, and each adds at
		// least the 5-byte header. With empty lists and null opDatas that is 39 entries of header
		// plus payloads, which is the value Write puts in front of the record.
		int len = 0;
		
		// Enum.GetValues yields every defined FieldId, fieldCount included, so the loop visits 35
		// field ids plus fieldCount; only the sum matters, not the order.
		Array fieldValues = Enum.GetValues(typeof(FieldId));
		foreach (FieldId fieldId in fieldValues)
		{
			// fieldCount only sizes IsFieldChanged; counting it would add 5 bytes with no matching
			// entry in the stream.
			if (fieldId == FieldId.fieldCount)
				continue;
			// With all nine lists empty and opDatas null, this sums 35 headers of 5 bytes (175)
			// and fixed payloads of 115, giving 290; each list element and each byte of opDatas
			// adds to that.
			len += this.GetFieldRmsDataLen(fieldId);
		}

		return len;
	}
	
	//字段枚举定义，字段删除则注释掉，以免在反序列化时重复
	public enum FieldId :int
	{
		/// <summary>
		/// Each value is both the id Write emits and the IsFieldChanged index, so renumbering one
		/// changes the stored format and the flag slot together, and a number given to another
		/// field would be decoded as that field by ReadFromV1.
		/// </summary>
		version = 0,
		playerId = 1,
		battleId = 2,
		bVictory = 3,
		fame_atk_win = 4,
		fame_atk_lose = 5,

		dropedTroopTypeList = 6,
        dropedTroopNumList = 7,
        dropedHeroType = 8,
        dropedHeroLv = 9,
        dropedHeroExp = 10,
        dropedHeroLife = 11,
        /// <summary>
        /// The numbering jumps from 11 to 16; 12 to 15 are the version-2 ids for heroGetExp,
        /// skillInfoList, lastBattleDefenderId and dropedTroopLvList, which this layout numbers 22,
        /// 23, 16 and 17.
        /// </summary>
        lastBattleDefenderId = 16,
		dropedTroopLvList = 17,
        damageExtent = 18,
        starNum = 19,
        gold = 20,
        energy = 21,
        heroGetExp = 22,
		skillInfoList = 23,
		isDropAllianceTroop = 24,
		challengeBattleId = 25,
        challengeBVictory = 26,
		challengeDropedTroopTypeList = 27,
        challengeDropedTroopNumList = 28,
        challengeDropedHeroType = 29,
        challengeDropedHeroLv = 30,
        challengeLastBattleDefenderId = 31,
		challengeDropedTroopLvList = 32,
        challengeDamageExtent = 33,
		challengeSkillInfoList = 34,
		challengeIsDropAllianceTroop = 35,
		battleTime = 36,
		opDatas = 37,
		damagedBuildingList = 38,

		/// <summary>
		/// This is skipped in GetLocalRmsDatLen, since no field with this id is ever
		/// written.
		/// </summary>
		fieldCount = 39,
	}

    //包含枚举定义
    public enum FiledIdVersion2 : int
    {
        /// <summary>
        /// Id numbers of the version-2 layout, matching the cases in ReadFromV2; values 1 to 11
        /// agree with FieldId, and 12 to 20 differ.
        /// </summary>
        version = 0,
        playerId = 1,
        battleId = 2,
        bVictory = 3,
        fame_atk_win = 4,
        fame_atk_lose = 5,

        dropedTroopTypeList = 6,
        dropedTroopNumList = 7,
        dropedHeroType = 8,
        dropedHeroLv = 9,
        dropedHeroExp = 10,
        dropedHeroLife = 11,
        heroGetExp = 12,
        skillInfoList = 13,
        lastBattleDefenderId = 14,
        dropedTroopLvList = 15,
        damageExtent = 16,
        starNum = 17,
        gold = 18,
        energy = 19,
        isDropAllianceTroop = 20,
        

        fieldCount = 22,
    }
	#endregion
    }
}

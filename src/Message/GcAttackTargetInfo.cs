/*
 * Holds the report on an attack target and moves it to and from an Rudp buffer. The report covers
 * the defender's id, name, level and title, four fame values, five lists of battle-record macros,
 * a loot factor, alliance id, name and icon, and a drop list. WriteImpl writes the properties in
 * one fixed order and ReadImpl reads them back in the same order. The two methods must change
 * together, or every field after the first mismatch is decoded wrongly. Each array goes out as an
 * Int32 count followed by its elements, with -1 standing for null.
 */
using System.Text;
using System;
using UnityEngine;

namespace Message
{
    /// <summary>
    /// Its properties are filled either by the full constructor before sending or by ReadImpl after
    /// a receive.
    /// </summary>
    public class GcAttackTargetInfo : AbstractNetMessage
    {
	/// 战报编号
	    public short  BattleId{ get; set;}
	/// UID
	    public long  DefenderUid{ get; set;}
	/// 人名
	    public string  TargetName{ get; set;}
	/// 等级
	    public int  TargetLevel{ get; set;}
	/// 界面右上角资源
	    public int  TargetTitle{ get; set;}
	/// 获胜后收益增加的声望
	    public short  Fame_atk_win{ get; set;}
	/// 失败后损失的声望
	    public short  Fame_def_win{ get; set;}
	/// 获胜后损失的声望
	    public short  Fame_atk_lose{ get; set;}
	/// 失败后收益增加的声望
	    public short  Fame_def_lost{ get; set;}
	/// 战报-建筑信息列表
	    public RecordBuildingInfoMacro[]  RecordBuildingInfoList{ get; set;}
	/// 战报资源产出信息
	    public RecordResourceProducingMacro[]  ResourceProducingRecords{ get; set;}
	/// 战报其它信息
	    public RecordSundryMacro[]  SundryRecord{ get; set;}
	/// 战报-建筑修饰物信息
	    public RecordAdorningMacro[]  AdorningRecords{ get; set;}
	/// 战报-陷阱信息
	    public RecordTrapInfoMacro[]  TrapRecords{ get; set;}
	/// 掠夺系数
	    public float  DropLoot{ get; set;}
	/// 联盟ID
	    public long  AllianceId{ get; set;}
	/// 联盟名字
	    public string  AllianceName{ get; set;}
	/// 联盟图标类型 
	    public byte  AllianceIconType{ get; set;}
	/// 掉落列表
	    public DropEntityMacro[]  DropList{ get; set;}
        
		/// <summary>
		/// Leaves every property at its default so ReadImpl can fill it: numbers are zero, and
		/// strings and arrays are null until a non-negative count is read.
		/// </summary>
		public GcAttackTargetInfo()
		{
		}

		/// <summary>
		/// Stores each argument as given; the arrays are kept by reference, so later changes to a
		/// caller's array show up in this message.
		/// </summary>
		public GcAttackTargetInfo(
    		    short BattleId,
    		    long DefenderUid,
    		    string TargetName,
    		    int TargetLevel,
    		    int TargetTitle,
    		    short Fame_atk_win,
    		    short Fame_def_win,
    		    short Fame_atk_lose,
    		    short Fame_def_lost,
    		    RecordBuildingInfoMacro[] RecordBuildingInfoList,
    		    RecordResourceProducingMacro[] ResourceProducingRecords,
    		    RecordSundryMacro[] SundryRecord,
    		    RecordAdorningMacro[] AdorningRecords,
    		    RecordTrapInfoMacro[] TrapRecords,
    		    float DropLoot,
    		    long AllianceId,
    		    string AllianceName,
    		    byte AllianceIconType,
    		    DropEntityMacro[] DropList		)
		{
    		    this.BattleId= BattleId;
    		    this.DefenderUid= DefenderUid;
    		    this.TargetName= TargetName;
    		    this.TargetLevel= TargetLevel;
    		    this.TargetTitle= TargetTitle;
    		    this.Fame_atk_win= Fame_atk_win;
    		    this.Fame_def_win= Fame_def_win;
    		    this.Fame_atk_lose= Fame_atk_lose;
    		    this.Fame_def_lost= Fame_def_lost;
    		    this.RecordBuildingInfoList= RecordBuildingInfoList;
    		    this.ResourceProducingRecords= ResourceProducingRecords;
    		    this.SundryRecord= SundryRecord;
    		    this.AdorningRecords= AdorningRecords;
    		    this.TrapRecords= TrapRecords;
    		    this.DropLoot= DropLoot;
    		    this.AllianceId= AllianceId;
    		    this.AllianceName= AllianceName;
    		    this.AllianceIconType= AllianceIconType;
    		    this.DropList= DropList;
		}

		/// <summary>
		/// Constant id returned by every instance; together with TypeName it identifies this
		/// message kind.
		/// </summary>
		public override short Type
		{
			get { return 204; }
		}
		
        public override string TypeName
        {
            get { return "GC_ATTACK_TARGET_INFO"; }
        }

		/// <summary>
		/// This message has no local macro types of its own, so any type id passed here ends in an
		/// ArgumentException that names the id.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}

		/// <summary>
		/// Writes the scalar header, then the building, resource, sundry, adorning and trap lists,
		/// then the loot and alliance fields, and finally the drop list; ReadImpl follows this
		/// exact order.
		/// </summary>
		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			// BattleId is written as Int16 and DefenderUid as Int64; each width here must match
			// the read of the same field in ReadImpl.
			MessageUtil.WriteInt16(buffer, BattleId);
			MessageUtil.WriteInt64(buffer, DefenderUid);
			MessageUtil.WriteString(buffer, TargetName);
			MessageUtil.WriteInt32(buffer, TargetLevel);
			MessageUtil.WriteInt32(buffer, TargetTitle);
			// The four fame values are each Int16, written in declaration order; swapping any two
			// here without doing the same in ReadImpl swaps their values on receipt.
			MessageUtil.WriteInt16(buffer, Fame_atk_win);
			MessageUtil.WriteInt16(buffer, Fame_def_win);
			MessageUtil.WriteInt16(buffer, Fame_atk_lose);
			MessageUtil.WriteInt16(buffer, Fame_def_lost);
			// A null list is sent as count -1 so the reader can tell it from an empty list, which
			// sends only 0; a three-item list sends 3 and then three macros.
			if (RecordBuildingInfoList == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, RecordBuildingInfoList.Length);
				// Each element goes through WriteMacro, so it is encoded by its own macro type.
				foreach (RecordBuildingInfoMacro _item in RecordBuildingInfoList)
				{	
					MessageUtil.WriteMacro(buffer, _item);
				}
			}
			if (ResourceProducingRecords == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, ResourceProducingRecords.Length);
				foreach (RecordResourceProducingMacro _item in ResourceProducingRecords)
				{	
					MessageUtil.WriteMacro(buffer, _item);
				}
			}
			if (SundryRecord == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, SundryRecord.Length);
				foreach (RecordSundryMacro _item in SundryRecord)
				{	
					MessageUtil.WriteMacro(buffer, _item);
				}
			}
			if (AdorningRecords == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, AdorningRecords.Length);
				foreach (RecordAdorningMacro _item in AdorningRecords)
				{	
					MessageUtil.WriteMacro(buffer, _item);
				}
			}
			if (TrapRecords == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, TrapRecords.Length);
				foreach (RecordTrapInfoMacro _item in TrapRecords)
				{	
					MessageUtil.WriteMacro(buffer, _item);
				}
			}
			// The float, long, string and byte sit between the trap list and the drop list,
			// matching where ReadImpl expects them.
			MessageUtil.WriteFloat(buffer, DropLoot);
			MessageUtil.WriteInt64(buffer, AllianceId);
			MessageUtil.WriteString(buffer, AllianceName);
			MessageUtil.WriteByte(buffer, AllianceIconType);
			// The drop list is last and uses the same count-then-items layout, with -1 for null.
			if (DropList == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, DropList.Length);
				foreach (DropEntityMacro _item in DropList)
				{	
					MessageUtil.WriteMacro(buffer, _item);
				}
			}
		}
		
		/// <summary>
		/// Reads in the order WriteImpl writes; reading one field with the wrong width or in the
		/// wrong place shifts every later field.
		/// </summary>
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			BattleId = MessageUtil.ReadInt16(buffer);
			DefenderUid = MessageUtil.ReadInt64(buffer);
			TargetName = MessageUtil.ReadString(buffer);
			TargetLevel = MessageUtil.ReadInt32(buffer);
			TargetTitle = MessageUtil.ReadInt32(buffer);
			Fame_atk_win = MessageUtil.ReadInt16(buffer);
			Fame_def_win = MessageUtil.ReadInt16(buffer);
			Fame_atk_lose = MessageUtil.ReadInt16(buffer);
			Fame_def_lost = MessageUtil.ReadInt16(buffer);
			{ int length= MessageUtil.ReadInt32(buffer);
			// A negative count, as written for null, skips allocation and leaves the property with
			// the value it already held, which is null on a fresh instance; a count of 0 gives an
			// empty array.
			if (length >=0)
			{
				RecordBuildingInfoList = new RecordBuildingInfoMacro[length];
				// Reads exactly length macros; each cast throws InvalidCastException if the buffer
				// holds a macro of another type at that position.
				for (int _item=0;_item<length; ++_item)
				{
					RecordBuildingInfoList[_item] = (RecordBuildingInfoMacro)MessageUtil.ReadMacro(buffer);
				}
			}}
			{ int length= MessageUtil.ReadInt32(buffer);
			if (length >=0)
			{
				ResourceProducingRecords = new RecordResourceProducingMacro[length];
				for (int _item=0;_item<length; ++_item)
				{
					ResourceProducingRecords[_item] = (RecordResourceProducingMacro)MessageUtil.ReadMacro(buffer);
				}
			}}
			{ int length= MessageUtil.ReadInt32(buffer);
			if (length >=0)
			{
				SundryRecord = new RecordSundryMacro[length];
				for (int _item=0;_item<length; ++_item)
				{
					SundryRecord[_item] = (RecordSundryMacro)MessageUtil.ReadMacro(buffer);
				}
			}}
			{ int length= MessageUtil.ReadInt32(buffer);
			if (length >=0)
			{
				AdorningRecords = new RecordAdorningMacro[length];
				for (int _item=0;_item<length; ++_item)
				{
					AdorningRecords[_item] = (RecordAdorningMacro)MessageUtil.ReadMacro(buffer);
				}
			}}
			{ int length= MessageUtil.ReadInt32(buffer);
			if (length >=0)
			{
				TrapRecords = new RecordTrapInfoMacro[length];
				for (int _item=0;_item<length; ++_item)
				{
					TrapRecords[_item] = (RecordTrapInfoMacro)MessageUtil.ReadMacro(buffer);
				}
			}}
			// The loot factor and alliance fields are read after all five record lists and before
			// the drop list, as in WriteImpl.
			DropLoot = MessageUtil.ReadFloat(buffer);
			AllianceId = MessageUtil.ReadInt64(buffer);
			AllianceName = MessageUtil.ReadString(buffer);
			AllianceIconType = MessageUtil.ReadByte(buffer);
			{ int length= MessageUtil.ReadInt32(buffer);
			// The drop list follows the same null and empty rules as the record lists above.
			if (length >=0)
			{
				DropList = new DropEntityMacro[length];
				for (int _item=0;_item<length; ++_item)
				{
					DropList[_item] = (DropEntityMacro)MessageUtil.ReadMacro(buffer);
				}
			}}
		}
		
		/// <summary>
		/// Returns false when obj is null or not a GcAttackTargetInfo; otherwise it returns
		/// whatever the newly created builder reports.
		/// </summary>
		public override bool Equals(object obj)
		{
			GcAttackTargetInfo o = obj as GcAttackTargetInfo ;
			if (o == null)
			{
				return false;	
			}
			var builder = new EqualsBuilder();
		    
    		var IsEquals = builder.IsEquals;
    		return IsEquals;
		}

		public override int GetHashCode()
		{
			return new HashCodeBuilder().HashCode;
		}

		/// <summary>
		/// Builds text of the form "GcAttackTargetInfo [BattleId = 5, ...]" with properties in
		/// declaration order; array properties are appended through the array's own ToString, not
		/// element by element.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
		    builder.Append("GcAttackTargetInfo [");
            
		        builder.Append("BattleId");
		        builder.Append(" = ");
		        builder.Append(BattleId);
		        builder.Append(", ");
		        builder.Append("DefenderUid");
		        builder.Append(" = ");
		        builder.Append(DefenderUid);
		        builder.Append(", ");
		        builder.Append("TargetName");
		        builder.Append(" = ");
		        builder.Append(TargetName);
		        builder.Append(", ");
		        builder.Append("TargetLevel");
		        builder.Append(" = ");
		        builder.Append(TargetLevel);
		        builder.Append(", ");
		        builder.Append("TargetTitle");
		        builder.Append(" = ");
		        builder.Append(TargetTitle);
		        builder.Append(", ");
		        builder.Append("Fame_atk_win");
		        builder.Append(" = ");
		        builder.Append(Fame_atk_win);
		        builder.Append(", ");
		        builder.Append("Fame_def_win");
		        builder.Append(" = ");
		        builder.Append(Fame_def_win);
		        builder.Append(", ");
		        builder.Append("Fame_atk_lose");
		        builder.Append(" = ");
		        builder.Append(Fame_atk_lose);
		        builder.Append(", ");
		        builder.Append("Fame_def_lost");
		        builder.Append(" = ");
		        builder.Append(Fame_def_lost);
		        builder.Append(", ");
		        builder.Append("RecordBuildingInfoList");
		        builder.Append(" = ");
		        builder.Append(RecordBuildingInfoList);
		        builder.Append(", ");
		        builder.Append("ResourceProducingRecords");
		        builder.Append(" = ");
		        builder.Append(ResourceProducingRecords);
		        builder.Append(", ");
		        builder.Append("SundryRecord");
		        builder.Append(" = ");
		        builder.Append(SundryRecord);
		        builder.Append(", ");
		        builder.Append("AdorningRecords");
		        builder.Append(" = ");
		        builder.Append(AdorningRecords);
		        builder.Append(", ");
		        builder.Append("TrapRecords");
		        builder.Append(" = ");
		        builder.Append(TrapRecords);
		        builder.Append(", ");
		        builder.Append("DropLoot");
		        builder.Append(" = ");
		        builder.Append(DropLoot);
		        builder.Append(", ");
		        builder.Append("AllianceId");
		        builder.Append(" = ");
		        builder.Append(AllianceId);
		        builder.Append(", ");
		        builder.Append("AllianceName");
		        builder.Append(" = ");
		        builder.Append(AllianceName);
		        builder.Append(", ");
		        builder.Append("AllianceIconType");
		        builder.Append(" = ");
		        builder.Append(AllianceIconType);
		        builder.Append(", ");
		        builder.Append("DropList");
		        builder.Append(" = ");
		        builder.Append(DropList);
		        
			builder.Append("]");
			return builder.ToString();
		}
	}
}

/*
 * Holds one player's map and base state, taken from server messages, and can send part of it back
 * to the server. Each ReadFromNetMessage overload clears the record lists it covers and refills
 * them from the message. The narrower Read...DataFromNetMessage methods patch entries in place,
 * matched by hero name or Uid, and then push the updated list to Level.Instance.PlayerRole. Player
 * id, session, gem-purchase count and the two shield timers are static, so every instance shares
 * them. Persistence goes through RMS: the constructor and LoadRms load the Uid record, and SaveRms
 * writes both Uid and MapLocalData.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using Message;
using AutoGenerate.Type;
using System;


public class MapDataCollection
{
	public const long defaultPlayerId = 0;
	#region Mutex

	public enum SubRefeshType
	{
		defalut = 0,
		roleHero,
		roleEquipment
	}
	#endregion
	/// <summary>
	/// Record list lists are plain Lists with no cap applied in the code shown, so this constant
	/// bounds nothing here.
	/// </summary>
	const int MaxRecordCount = 512;
	public Record.RecordStringValue StringCollection = new Record.RecordStringValue();
	public Message.RoleRecordMacro roleRecord = new Message.RoleRecordMacro();
	/// <summary>
	/// Static and shared by every instance; RecordMessageEncoder and PlayerNetStateManager read it
	/// to stamp outgoing messages, and 0 or less means no player is logged in.
	/// </summary>
	public static long PlayerId = 0;
	public static int SessionId = 0;
	public static int PlayerBuyGemCount = 0;
	/// <summary>
	/// Counts down the remaining shield time; UpdateShieldTime resets it and uses it to schedule
	/// the expiry notification.
	/// </summary>
	public static TimerManager.Timer TimerShieldLeft = new TimerManager.Timer(0);
	/// <summary>
	/// Cooldown before another shield can be bought; CanBuyShield is true only once this reaches 0.
	/// </summary>
	public static TimerManager.Timer TimerShieldBuyCd = new TimerManager.Timer(0);
	public static long LastOnLineTime = 0;

	public static int CreateNewSundries = 0;
	public string NickName = string.Empty;
	public List<Message.RecordBuildingInfoMacro> buildingRecords = new List<RecordBuildingInfoMacro>();
    public List<Message.RecordResourceProducingMacro> resourceProducingRecords = new List<RecordResourceProducingMacro>();
    public List<Message.RecordTroopProducingMacro> troopProducingRecords = new List<RecordTroopProducingMacro>();
    public List<Message.RecordTroopProducedMacro> troopProducedRecords = new List<Message.RecordTroopProducedMacro>();
    public Message.RecordTroopTechnologyMacro troopTechnologyRecord = new RecordTroopTechnologyMacro();
    public List<Message.RecordSundryMacro> sundryRecords = new List<RecordSundryMacro>();
	public List<Message.RecordAdorningMacro> adorningRecords = new List<RecordAdorningMacro>();
	public List<Message.RecordTrapInfoMacro> trapInfoRecords = new List<RecordTrapInfoMacro>();

    /// <summary>
    /// The value is kept as encoded bytes rather than a plain int; a null buffer (never assigned)
    /// reads as 0.
    /// </summary>
    byte[] _challengeCountBytes;
    /// <summary>
    /// Each set re-encodes the whole value with BufferBite.Bite, and each get decodes it again.
    /// </summary>
    public int challengeCount
    {
        get
        {
            return _challengeCountBytes == null ? 0 : BufferBite.DebiteInt(_challengeCountBytes);
        }
        set
        {
            _challengeCountBytes = BufferBite.Bite(value);
        }
    }
    /// <summary>
    /// Same byte-backed storage as the challenge count, for a long; it reads as 0 until first
    /// assigned.
    /// </summary>
    byte[] _challengeTimeBytes;
    public long challengeCheckTime
    {
        get
        {
            return _challengeTimeBytes == null ? 0 : BufferBite.DebiteLong(_challengeTimeBytes);
        }
        set
        {
            _challengeTimeBytes = BufferBite.Bite(value);
        }
    }

    /// <summary>
    /// Byte-backed like the challenge fields; ReadFromNetMessage(GcAllInfo) fills it from
    /// msg.BattleSoul.
    /// </summary>
    byte[] _soulBytes;
    public int soul
    {
        get
        {
            return _soulBytes == null ? 0 : BufferBite.DebiteInt(_soulBytes);
        }
        set
        {
            _soulBytes = BufferBite.Bite(value);
        }
    }
    public static bool IsUserFirstBuy
    {
        // True while no gem purchase has been counted, i.e. PlayerBuyGemCount is exactly 0.
        get { return PlayerBuyGemCount ==0; }
    }
    public static bool CanBuyShield
    {
        get { return TimerShieldBuyCd.RealTimeLeft == 0; }
    }
    public AutoGenerate.Type.ChallengeSectionType challengeSectionType;
    public Message.AllianceTroopMacro[] allianceTroop;
    public bool buildLayoutChanged = false; //建筑是否进行了布局
    public int level = 0;
	public int fame = 0;
	public int CurrTitle = 0;

	/// <summary>
	/// Sets both static timers, then reschedules or cancels the local shield-expiry notification so
	/// that it always matches the newest server values.
	/// </summary>
	public static void UpdateShieldTime(int cd, int shield)
    {
        Debug.Log("update shield cd:" + cd + ",shield:" + shield);
        TimerShieldBuyCd.SetTimer(cd,true);
		TimerShieldLeft.SetTimer(shield,true);
		// The notification fires 30 * 60 (1800) units before the shield ends; for example, shield
		// 7200 gives 5400, which is scheduled, while shield 1000 gives -800, which cancels it.
		long runoutTime = TimerShieldLeft.RealTimeLeft - 30 * 60;
		if (runoutTime > 0)
        {
			string _time = Localization.instance.Get("NOTIFY_SHIELDRUNOUTINONEHOUR");
			NotificationManager.Instance.SetOrUpdateNotifySameType(LeNotification.NotifyType.ShieldRunOutInOneHour, (int)runoutTime, _time, string.Empty);
        }
        else
        {
			NotificationManager.Instance.CancelNotify(LeNotification.NotifyType.ShieldRunOutInOneHour, string.Empty);
        }
    }

	/// <summary>
	/// Only the Uid record is loaded here; MapLocalData is written in SaveRms but never loaded by
	/// this class.
	/// </summary>
	public MapDataCollection ()
	{
		RMS.Instance.LoadRecord (RecordDataType.Uid);
	}

	#region level data
	/// <summary>
	/// Static flag shared by every instance; DeleteData sets it and SaveRms checks it, and nothing
	/// in this class clears it.
	/// </summary>
	public static bool debug_will_delete_rms = false;
	/// <summary>
	/// Full refresh of the local player. Each list is cleared before it is copied, so a null array
	/// in the message leaves that list empty, not stale.
	/// </summary>
	public void ReadFromNetMessage(Message.GcAllInfo msg)
	{

		CreateNewSundries = msg.SundryRefreshNum;
		NickName = msg.NickName;
        challengeSectionType = (ChallengeSectionType)msg.Group;
        buildLayoutChanged = msg.IsBuildingChanged;
        challengeCount = msg.ChallengeCount;
        challengeCheckTime = msg.ChallengeCheckTime;
        soul = msg.BattleSoul;


        // Seeds the uid allocator with the server's highest building, sundry and adorning ids, so
        // that objects created later locally do not collide with existing ones.
        UidTool.UIDInfo.SetUid(msg.BuildingMaxUid, msg.SundryMaxUid, msg.AdorningMaxUid);

		// Assigned by reference: later hero patches in ReadHeroDataFromNetMessage change the
		// object the message holds.
		roleRecord = msg.RoleRecord;

		buildingRecords.Clear();
		if (msg.BuildingRecords != null)
		{
			foreach (Message.RecordBuildingInfoMacro recordMacro in msg.BuildingRecords)
			{
				buildingRecords.Add(recordMacro);
			}
		}
		resourceProducingRecords.Clear();
		if (msg.ResourceProducingRecords != null)
		{
			foreach (Message.RecordResourceProducingMacro recordMacro in msg.ResourceProducingRecords)
            {
				resourceProducingRecords.Add(recordMacro);
			}
		}
		troopProducingRecords.Clear();
		if (msg.TroopProducingRecords != null)
		{
			foreach (Message.RecordTroopProducingMacro recordMacro in msg.TroopProducingRecords)
			{
				troopProducingRecords.Add(recordMacro);
			}
		}
		troopProducedRecords.Clear();
		if (msg.TroopProducedRecords != null)
		{
			foreach (Message.RecordTroopProducedMacro recordMacro in msg.TroopProducedRecords)
			{
				troopProducedRecords.Add(recordMacro);
			}
		}

		troopTechnologyRecord = msg.TroopTechnologyRecord;

        trapInfoRecords.Clear();
		if (msg.TrapRecords != null)
		{
			foreach (Message.RecordTrapInfoMacro recordMacro in msg.TrapRecords)
			{
				trapInfoRecords.Add(recordMacro);
			}
		}
        sundryRecords.Clear();
        if (msg.SundryRecord != null)
        {
            foreach (Message.RecordSundryMacro recordMacro in msg.SundryRecord)
            {
                sundryRecords.Add(recordMacro);
            }
        }

        adorningRecords.Clear();
        if (msg.AdorningRecords != null)
        {
            foreach (Message.RecordAdorningMacro recordMacro in msg.AdorningRecords)
            {
                adorningRecords.Add(recordMacro);
            }
        }
        allianceTroop = msg.AllianceTroop;
		// update timer here
		UpdateShieldTime(msg.ShieldBuyCdLeftTime, msg.ShieldLeftTime);
    }

	/// <summary>
	/// Loads another player's details. It sets name, title, level, fame and records, but leaves
	/// session data such as the challenge fields, soul, uids and shield timers untouched.
	/// </summary>
	public void ReadFromNetMessage(Message.GcGetPlayerDetails msg)
	{

		NickName = msg.PlayerName;
		CurrTitle = msg.PlayerTitle;
		level = msg.PlayerLevel;
		fame = msg.PlayerFame;
		challengeSectionType = (ChallengeSectionType)msg.Group;
		roleRecord = msg.RoleRecord;

		buildingRecords.Clear();
		if (msg.BuildingRecords != null)
		{
			foreach (Message.RecordBuildingInfoMacro recordMacro in msg.BuildingRecords)
			{
				buildingRecords.Add(recordMacro);
			}
		}
		resourceProducingRecords.Clear();
		if (msg.ResourceProducingRecords != null)
		{
			foreach (Message.RecordResourceProducingMacro recordMacro in msg.ResourceProducingRecords)
			{
				resourceProducingRecords.Add(recordMacro);
			}
		}
		troopProducingRecords.Clear();
		if (msg.TroopProducingRecords != null)
		{
			foreach (Message.RecordTroopProducingMacro recordMacro in msg.TroopProducingRecords)
			{
				troopProducingRecords.Add(recordMacro);
			}
		}
		troopProducedRecords.Clear();
		if (msg.TroopProducedRecords != null)
		{
			foreach (Message.RecordTroopProducedMacro recordMacro in msg.TroopProducedRecords)
			{
				troopProducedRecords.Add(recordMacro);
			}
		}

		troopTechnologyRecord = msg.TroopTechnologyRecord;

		trapInfoRecords.Clear();
		if (msg.TrapRecords != null)
		{
			foreach (Message.RecordTrapInfoMacro recordMacro in msg.TrapRecords)
			{
				trapInfoRecords.Add(recordMacro);
			}
		}
		sundryRecords.Clear();
		if (msg.SundryRecord != null)
		{
			foreach (Message.RecordSundryMacro recordMacro in msg.SundryRecord)
			{
				sundryRecords.Add(recordMacro);
			}
		}

		adorningRecords.Clear();
		if (msg.AdorningRecords != null)
		{
			foreach (Message.RecordAdorningMacro recordMacro in msg.AdorningRecords)
			{
				adorningRecords.Add(recordMacro);
			}
		}
	}

	/// <summary>
	/// Copy view with buildings, sundries and adornings only; roleRecord and the resource, troop
	/// and trap lists keep whatever they held before.
	/// </summary>
	public void ReadFromNetMessage(Message.GcGetPlayerCopyInfo msg)
	{

		NickName = msg.PlayerName;
		CurrTitle = msg.PlayerTitle;
		level = msg.PlayerLevel;
		fame = msg.PlayerFame;
		challengeSectionType = (ChallengeSectionType)msg.Group;

		buildingRecords.Clear();
		if (msg.BuildingRecords != null)
		{
			foreach (Message.RecordBuildingInfoMacro recordMacro in msg.BuildingRecords)
			{
				buildingRecords.Add(recordMacro);
			}
		}
		sundryRecords.Clear();
		if (msg.SundryRecord != null)
		{
			foreach (Message.RecordSundryMacro recordMacro in msg.SundryRecord)
			{
				sundryRecords.Add(recordMacro);
			}
		}

		adorningRecords.Clear();
		if (msg.AdorningRecords != null)
		{
			foreach (Message.RecordAdorningMacro recordMacro in msg.AdorningRecords)
			{
				adorningRecords.Add(recordMacro);
			}
		}
	}
	#endregion
	/// <summary>
	/// Replaces every hero entry whose HeroName matches, so duplicates are all overwritten. A hero
	/// with no match is not added to roleRecord, but it is still passed to PlayerRole.
	/// </summary>
	public void ReadHeroDataFromNetMessage(Message.GcRecordHeroInfo msg)
	{
		//update server repos data
		if (roleRecord != null && roleRecord.HeroInfoList != null )
		{
			for(int i =0; i < roleRecord.HeroInfoList.Length;i++)
			{
				if(roleRecord.HeroInfoList[i].HeroName == msg.Hero.HeroName)
				{
					roleRecord.HeroInfoList[i] = msg.Hero;
				}
			}
		}

		Level.Instance.PlayerRole.FillHeroDataByHeroMacro(msg.Hero);
	}

	/// <summary>
	/// Merges by Uid: each incoming record overwrites every local record with the same Uid, and
	/// incoming records with no match are dropped. The full list is then pushed to PlayerRole if
	/// one exists, and the UI is told to refresh.
	/// </summary>
	public void ReadResourceDataFromNetMessage(Message.GcResourceInfo msg)
    {
        if (msg.ResourceProducingRecords != null)
        {
            foreach (Message.RecordResourceProducingMacro tempResromacro in msg.ResourceProducingRecords)
            {
                for (int i = 0; i < resourceProducingRecords.Count; i++)
                {
                    if (resourceProducingRecords[i].Uid == tempResromacro.Uid)
                    {
                        resourceProducingRecords[i] = tempResromacro;
                    }
                }
            }
            if (Level.Instance.PlayerRole != null)
            {
                Level.Instance.PlayerRole.ReadResourceProducingRecord(resourceProducingRecords);
            }
            // Sent only when the message carried records; a null array changes nothing and sends
            // no UI message.
            MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangeResourceInfo));
        }
    }
    /// <summary>
    /// Same Uid merge as the resource variant, for produced troops, but it sends no UI
    /// notification.
    /// </summary>
    public void ReadTroopDataFromNetMessage(Message.RecordTroopProducedMacro[] TroopProducedRecords)
    {
        if (TroopProducedRecords != null)
        {
            foreach (Message.RecordTroopProducedMacro tempTroopMacro in TroopProducedRecords)
            {
                for (int j = 0; j < troopProducedRecords.Count; j++)
                {
                    if (troopProducedRecords[j].Uid == tempTroopMacro.Uid)
                    {
                        troopProducedRecords[j] = tempTroopMacro;
                    }
                }
            }
            if (Level.Instance.PlayerRole != null)
            {
                Level.Instance.PlayerRole.ReadTroopProducedRecord(troopProducedRecords);
            }
        }
    }
    /// <summary>
    /// Copies each list with ToArray, so later edits to the lists do not change the message. Trap,
    /// adorning and troop-technology records are not included.
    /// </summary>
    public Message.CgAllInfo ToNetMessage()
    {
        Message.CgAllInfo info = new Message.CgAllInfo(PlayerId, roleRecord,
            buildingRecords.ToArray(),
            resourceProducingRecords.ToArray(),
            troopProducingRecords.ToArray(),
            troopProducedRecords.ToArray(),
            sundryRecords.ToArray());
        return info;
    }

	/// <summary>
	/// After this call roleRecord is null until a fill assigns it again.
	/// </summary>
	public void Clear()
	{
		buildingRecords.Clear();
        resourceProducingRecords.Clear();
        troopProducingRecords.Clear();
        troopProducedRecords.Clear();
		sundryRecords.Clear();
		adorningRecords.Clear();
		roleRecord = null;
        NickName = string.Empty;
	}

 
    public void DeleteData()
    {
        // Only raises the flag; no stored data is removed in this method.
        debug_will_delete_rms = true;
    }

	/// <summary>
	/// The Uid record is always written before MapLocalData, whether or not the delete flag is set.
	/// </summary>
	public void SaveRms()
	{
		if (debug_will_delete_rms == true)
		{
			DeleteData();
		}
		RMS.Instance.SaveRecord (RecordDataType.Uid);
		RMS.Instance.SaveRecord (RecordDataType.MapLocalData);
	}

	public void LoadRms()
	{
		RMS.Instance.LoadRecord (RecordDataType.Uid);
	}
}

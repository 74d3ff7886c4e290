/*
 * Counts eight achievement-related totals as int fields. Each has a setter that marks its own
 * IsFieldChanged slot (1 to 8, in FieldId order) and sets isChanged, but only when the new value
 * differs from the stored one. SetFieldNotChanged resets all flags. No serialization is defined
 * here.
 */
namespace Record
{
	public class RecordAchievementData : RecordBase
	{
		public RecordAchievementData()
		{
			this.version = 1;
			this.SetFieldNotChanged();
		}

		/// <summary>
		/// The same compare-then-flag pattern runs in every setter of this record. For example,
		/// setting MpBattleWin from 3 to 4 sets slot 1, while setting it from 4 to 4 changes
		/// nothing.
		/// </summary>
		public int MpBattleWin
		{
			get
			{
				return this.mpBattleWin;
			}
			set
			{
				if (this.mpBattleWin != value)
				{
					this.IsFieldChanged[1] = true;
					this.isChanged = true;
				}
				this.mpBattleWin = value;
			}
		}

		public int CleanObstacles
		{
			get
			{
				return this.cleanObstacles;
			}
			set
			{
				if (this.cleanObstacles != value)
				{
					this.IsFieldChanged[2] = true;
					this.isChanged = true;
				}
				this.cleanObstacles = value;
			}
		}

		public int LootTotalGold
		{
			get
			{
				return this.lootTotalGold;
			}
			set
			{
				if (this.lootTotalGold != value)
				{
					this.IsFieldChanged[3] = true;
					this.isChanged = true;
				}
				this.lootTotalGold = value;
			}
		}

		public int LootTotalEnergy
		{
			get
			{
				return this.lootTotalEnergy;
			}
			set
			{
				if (this.lootTotalEnergy != value)
				{
					this.IsFieldChanged[4] = true;
					this.isChanged = true;
				}
				this.lootTotalEnergy = value;
			}
		}

		public int BringDownBase
		{
			get
			{
				return this.bringDownBase;
			}
			set
			{
				if (this.bringDownBase != value)
				{
					this.IsFieldChanged[5] = true;
					this.isChanged = true;
				}
				this.bringDownBase = value;
			}
		}

		public int MpDefendSucess
		{
			get
			{
				return this.mpDefendSucess;
			}
			set
			{
				if (this.mpDefendSucess != value)
				{
					this.IsFieldChanged[6] = true;
					this.isChanged = true;
				}
				this.mpDefendSucess = value;
			}
		}

		public int DonateCount
		{
			get
			{
				return this.donateCount;
			}
			set
			{
				if (this.donateCount != value)
				{
					this.IsFieldChanged[7] = true;
					this.isChanged = true;
				}
				this.donateCount = value;
			}
		}

		public int WinFame
		{
			get
			{
				return this.winFame;
			}
			set
			{
				if (this.winFame != value)
				{
					this.IsFieldChanged[8] = true;
					this.isChanged = true;
				}
				this.winFame = value;
			}
		}

		/// <summary>
		/// Clears all nine slots and isChanged and sets changedType back to unknown. The
		/// constructor calls it so that a fresh record counts as unchanged.
		/// </summary>
		public override void SetFieldNotChanged()
		{
			for (int i = 0; i < this.IsFieldChanged.Length; i++)
			{
				this.IsFieldChanged[i] = false;
			}
			this.isChanged = false;
			this.changedType = MsgDataChangedType.unknown;
		}

		public override RecordType recordType
		{
			get
			{
				return RecordType.RecordAchievementData;
			}
		}

		public short version;

		private int mpBattleWin;

		private int cleanObstacles;

		private int lootTotalGold;

		private int lootTotalEnergy;

		private int bringDownBase;

		private int mpDefendSucess;

		private int donateCount;

		private int winFame;

		/// <summary>
		/// The length of 9 equals FieldId.fieldCount, so the slot for winFame is 8. A new field
		/// would need both a larger array and a new enum entry placed before fieldCount.
		/// </summary>
		public bool[] IsFieldChanged = new bool[9];

		public enum FieldId
		{
			version,
			mpBattleWin,
			cleanObstacles,
			lootTotalGold,
			lootTotalEnergy,
			bringDownBase,
			mpDefendSucess,
			donateCount,
			winFame,
			fieldCount
		}
	}
}

/*
 * Holds the state of one achievement: its id, unlocked and claimed bytes, and a completion count.
 * Each setter raises the per-field flag and the record-wide isChanged flag only when the value
 * really changes. SetFieldNotChanged clears them all and resets changedType to unknown.
 */
namespace Record
{
	public class RecordAchievement : RecordBase
	{
		public RecordAchievement()
		{
			this.version = 1;
			this.SetFieldNotChanged();
		}

		public short Id
		{
			get
			{
				return this.id;
			}
			// The flag is set only when the value differs, so assigning the current id again does
			// not mark the record dirty.
			set
			{
				if (this.id != value)
				{
					this.IsFieldChanged[1] = true;
					this.isChanged = true;
				}
				this.id = value;
			}
		}

		public byte Unlocked
		{
			get
			{
				return this.unlocked;
			}
			set
			{
				if (this.unlocked != value)
				{
					this.IsFieldChanged[2] = true;
					this.isChanged = true;
				}
				this.unlocked = value;
			}
		}

		public byte Claimed
		{
			get
			{
				return this.claimed;
			}
			set
			{
				if (this.claimed != value)
				{
					this.IsFieldChanged[3] = true;
					this.isChanged = true;
				}
				this.claimed = value;
			}
		}

		public int CompleteNum
		{
			get
			{
				return this.completeNum;
			}
			set
			{
				if (this.completeNum != value)
				{
					this.IsFieldChanged[4] = true;
					this.isChanged = true;
				}
				this.completeNum = value;
			}
		}

		/// <summary>
		/// The constructor calls this, so a new record starts with every flag false even though
		/// version was just set.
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
				return RecordType.RecordAchievement;
			}
		}

		public short version;

		private short id;

		private byte unlocked;

		private byte claimed;

		private int completeNum;

		/// <summary>
		/// Sized to FieldId.fieldCount. Slot 0 stands for the version, which no setter touches.
		/// </summary>
		public bool[] IsFieldChanged = new bool[5];

		public enum FieldId
		{
			version,
			id,
			unlocked,
			claimed,
			completeNum,
			fieldCount
		}
	}
}

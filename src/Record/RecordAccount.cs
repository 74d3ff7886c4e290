/*
 * Stores account binding data: a bind status byte, a pgid number, and account name and token
 * strings. Each setter flags its own field index in IsFieldChanged. Write produces a
 * length-prefixed sequence of five fields (version, then ids 1 to 4), and Read reads the fields it
 * knows from any such sequence and skips the rest.
 */
using System.IO;

namespace Record
{
	public class RecordAccount : RecordBase
	{
		public RecordAccount()
		{
			this.version = 1;
			this.SetFieldNotChanged();
		}

		public byte BindStatus
		{
			get
			{
				return this.bindStatus;
			}
			set
			{
				if (this.bindStatus != value)
				{
					this.IsFieldChanged[1] = true;
					this.isChanged = true;
				}
				this.bindStatus = value;
			}
		}

		public long Pgid
		{
			get
			{
				return this.pgid;
			}
			set
			{
				if (this.pgid != value)
				{
					this.IsFieldChanged[2] = true;
					this.isChanged = true;
				}
				this.pgid = value;
			}
		}

		public string AccountName
		{
			get
			{
				return this.accountName;
			}
			set
			{
				// String != compares by value, so only a real change in content sets the flag.
				// Going from null to "" still counts as a change.
				if (this.accountName != value)
				{
					this.IsFieldChanged[3] = true;
					this.isChanged = true;
				}
				this.accountName = value;
			}
		}

		public string Token
		{
			get
			{
				return this.token;
			}
			set
			{
				if (this.token != value)
				{
					this.IsFieldChanged[4] = true;
					this.isChanged = true;
				}
				this.token = value;
			}
		}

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
				return RecordType.RecordAccount;
			}
		}

		public virtual void Serialize(MemoryStream stream)
		{
			this.Write(stream);
		}

		public virtual void DeSerialize(MemoryStream stream)
		{
			this.Read(stream);
		}

		/// <summary>
		/// Every field is written as an id byte, a 4-byte length and the value. For the two
		/// strings, the declared length is the byte count from RecordHelper.GetBytes plus 2.
		/// </summary>
		public void Write(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, this.GetLocalRmsDatLen());
			RecordHelper.WriteByte(stream, 0);
			RecordHelper.WriteInt(stream, 2);
			RecordHelper.WriteShort(stream, this.version);
			RecordHelper.WriteByte(stream, 1);
			RecordHelper.WriteInt(stream, 1);
			RecordHelper.WriteByte(stream, this.bindStatus);
			RecordHelper.WriteByte(stream, 2);
			RecordHelper.WriteInt(stream, 8);
			RecordHelper.WriteInt64(stream, this.pgid);
			RecordHelper.WriteByte(stream, 3);
			RecordHelper.WriteInt(stream, RecordHelper.GetBytes(this.accountName).Length * 1 + 2);
			RecordHelper.WriteString(stream, this.accountName);
			RecordHelper.WriteByte(stream, 4);
			RecordHelper.WriteInt(stream, RecordHelper.GetBytes(this.token).Length * 1 + 2);
			RecordHelper.WriteString(stream, this.token);
		}

		public void Read(MemoryStream stream)
		{
			// Fields are read until totalLength bytes have been counted. Field 0 and any unknown
			// id are skipped by their stored length, so version keeps its constructor value.
			int totalLength = RecordHelper.ReadInt(stream);
			int i = 0;
			while (i < totalLength)
			{
				int fieldId = (int)RecordHelper.ReadByte(stream);
				i++;
				int fieldLength = RecordHelper.ReadInt(stream);
				i += 4;
				switch (fieldId)
				{
				case 1:
					this.bindStatus = RecordHelper.ReadByte(stream);
					break;
				case 2:
					this.pgid = RecordHelper.ReadInt64(stream);
					break;
				case 3:
					this.accountName = RecordHelper.ReadString(stream);
					break;
				case 4:
					this.token = RecordHelper.ReadString(stream);
					break;
				default:
				{
					for (int j = 0; j < fieldLength; j++)
					{
						RecordHelper.ReadByte(stream);
					}
					break;
				}
				}
				i += fieldLength;
			}
		}

		/// <summary>
		/// The base 36 is made of field 0 (5+2), field 1 (5+1), field 2 (5+8), and the 5-byte
		/// headers of both string fields. Each string then adds 2 plus 2 per character. For
		/// example, account name "abc" with a null token gives 36 + 2 + 6 + 2 = 46.
		/// </summary>
		public int GetLocalRmsDatLen()
		{
			int length = 36;
			length += 2;
			length += ((string.IsNullOrEmpty(this.accountName)) ? 0 : (this.accountName.Length * 2));
			length += 2;
			return length + ((string.IsNullOrEmpty(this.token)) ? 0 : (this.token.Length * 2));
		}

		public short version;

		private byte bindStatus;

		private long pgid;

		private string accountName;

		private string token;

		/// <summary>
		/// The array length equals FieldId.fieldCount (5), and indexes 1–4 match the setters in
		/// declaration order.
		/// </summary>
		public bool[] IsFieldChanged = new bool[5];

		public enum FieldId
		{
			version,
			bindStatus,
			pgid,
			accountName,
			token,
			fieldCount
		}
	}
}

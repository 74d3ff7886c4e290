/*
 * Holds one locally stored byte, createdBarrier, together with a record version. Its setter tracks
 * changes per field, and Write/Read handle a binary format of length-prefixed fields. Write emits
 * field 0 (the version) and field 1 (the byte), each as an id byte, a 4-byte length and the value.
 * Read walks any such sequence and skips ids it does not know.
 */
using System.IO;

namespace Record
{
	public class EventDataLocal : RecordBase
	{
		public EventDataLocal()
		{
			this.version = 1;
			this.SetFieldNotChanged();
		}

		public byte CreatedBarrier
		{
			get
			{
				return this.createdBarrier;
			}
			set
			{
				if (this.createdBarrier != value)
				{
					// Index 1 matches FieldId.createdBarrier. Setting the same value again leaves
					// both flags unchanged.
					this.IsFieldChanged[1] = true;
					this.isChanged = true;
				}
				this.createdBarrier = value;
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
				return RecordType.EventDataLocal;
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
		/// The layout is a total length, then field 0 (id byte, length 2, short version), then
		/// field 1 (id byte, length 1, the byte). That comes to 5+2 plus 5+1, which is 13 bytes
		/// after the total.
		/// </summary>
		public void Write(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, this.GetLocalRmsDatLen());
			RecordHelper.WriteByte(stream, 0);
			RecordHelper.WriteInt(stream, 2);
			RecordHelper.WriteShort(stream, this.version);
			RecordHelper.WriteByte(stream, 1);
			RecordHelper.WriteInt(stream, 1);
			RecordHelper.WriteByte(stream, this.createdBarrier);
		}

		public void Read(MemoryStream stream)
		{
			// The variable i counts the bytes consumed, and each field costs 1 + 4 + fieldLength
			// bytes. Field 0 has no case, so its bytes are skipped and version keeps the value set
			// in the constructor.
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
					this.createdBarrier = RecordHelper.ReadByte(stream);
					break;
				// Unknown field ids are skipped byte by byte using the stored length, which keeps
				// the remaining fields aligned.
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

		public int GetLocalRmsDatLen()
		{
			int length = 13;
			return length;
		}

		public short version;

		private byte createdBarrier;

		/// <summary>
		/// The array length equals FieldId.fieldCount (2). Index 0, the version, is never set by a
		/// setter.
		/// </summary>
		public bool[] IsFieldChanged = new bool[2];

		public enum FieldId
		{
			version,
			createdBarrier,
			fieldCount
		}
	}
}

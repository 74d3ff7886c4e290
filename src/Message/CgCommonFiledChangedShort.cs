using System;

namespace Message
{
	public class CgCommonFiledChangedShort : AbstractNetMessage
	{
        //Auto Generate, Do NOT Edit.
        public CgCommonFiledChangedShort(){
        }

        public CgCommonFiledChangedShort(long PlayerId, byte RecordType, short FieldId, int Uid, short Value){
            this.PlayerId = PlayerId;
            this.RecordType = RecordType;
            this.FieldId = FieldId;
            this.Uid = Uid;
            this.Value = Value;
        }
        public long PlayerId{get;set;}

        public byte RecordType{get;set;}

        public short FieldId{get;set;}

        public int Uid{get;set;}

        public short Value{get;set;}

        public override short Type{
            get{ return 118; }
        }


        public override string TypeName{
            get{ return "CG_COMMON_FILED_CHANGED_SHORT"; }
        }


        protected override AbstractMacro NewLocal(short type){

            throw new ArgumentException("local " + type + "'s class does not exist");

        }

        public override void WriteImpl(Rudp.RudpBuffer buffer){

            MessageUtil.WriteInt64(buffer, PlayerId);

            MessageUtil.WriteByte(buffer, RecordType);

            MessageUtil.WriteInt16(buffer, FieldId);

            MessageUtil.WriteInt32(buffer, Uid);

            MessageUtil.WriteInt16(buffer, Value);

        }

        public override void ReadImpl(Rudp.RudpBuffer buffer){

            PlayerId = MessageUtil.ReadInt64(buffer);
            RecordType = MessageUtil.ReadByte(buffer);
            FieldId = MessageUtil.ReadInt16(buffer);
            Uid = MessageUtil.ReadInt32(buffer);
            Value = MessageUtil.ReadInt16(buffer);


        }



        public override bool Equals(object obj) {
			var other = obj as CgCommonFiledChangedShort;
			if(other == null){
				return false;
			}
			return new EqualsBuilder()
				.IsEquals
				;
		}

		public override int GetHashCode() {
			return new HashCodeBuilder()
				.HashCode
				;
		}

		public override string ToString() {
			var builder = new System.Text.StringBuilder();
			builder.Append ("CgCommonFiledChangedShort [");
			builder.Append ("PlayerId = ");
			builder.Append (PlayerId);
			builder.Append (", ");
			builder.Append ("RecordType = ");
			builder.Append (RecordType);
			builder.Append (", ");
			builder.Append ("FieldId = ");
			builder.Append (FieldId);
			builder.Append (", ");
			builder.Append ("Uid = ");
			builder.Append (Uid);
			builder.Append (", ");
			builder.Append ("Value = ");
			builder.Append (Value);
			builder.Append ("]");
			return builder.ToString();
		}
    }
}

using System;
using System.Collections.Generic;

namespace Message
{
	public class CgCommonFiledChangedIntArray : AbstractNetMessage
	{
        //Auto Generate, Do NOT Edit.
        public CgCommonFiledChangedIntArray(){
        }

        public CgCommonFiledChangedIntArray(long PlayerId, byte RecordType, short FieldId, int Uid, int[] Value){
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

        public int[] Value{get;set;}

        public override short Type{
            get{ return 120; }
        }


        public override string TypeName{
            get{ return "CG_COMMON_FILED_CHANGED_INT_ARRAY"; }
        }


        protected override AbstractMacro NewLocal(short type){

            throw new ArgumentException("local " + type + "'s class does not exist");

        }

        public override void WriteImpl(Rudp.RudpBuffer buffer){

            MessageUtil.WriteInt64(buffer, PlayerId);

            MessageUtil.WriteByte(buffer, RecordType);

            MessageUtil.WriteInt16(buffer, FieldId);

            MessageUtil.WriteInt32(buffer, Uid);

            if(Value == null){
                MessageUtil.WriteInt32(buffer, -1);
            }else{
                MessageUtil.WriteInt32(buffer, Value.Length);
                foreach(int item in Value){

                    MessageUtil.WriteInt32(buffer, item);

                }

            }

        }

        public override void ReadImpl(Rudp.RudpBuffer buffer){

            PlayerId = MessageUtil.ReadInt64(buffer);
            RecordType = MessageUtil.ReadByte(buffer);
            FieldId = MessageUtil.ReadInt16(buffer);
            Uid = MessageUtil.ReadInt32(buffer);
            int length_Value = MessageUtil.ReadInt32(buffer);
            if(length_Value >= 0){
                var list_Value = new List<int>();
                for(int i = 0; i < length_Value; i++){
                    list_Value.Add(MessageUtil.ReadInt32(buffer));
                }
                Value = list_Value.ToArray();
            }


        }



        public override bool Equals(object obj) {
			var other = obj as CgCommonFiledChangedIntArray;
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
			builder.Append ("CgCommonFiledChangedIntArray [");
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

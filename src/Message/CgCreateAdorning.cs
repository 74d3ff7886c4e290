using System;

namespace Message
{
	public class CgCreateAdorning : AbstractNetMessage
	{
        //Auto Generate, Do NOT Edit.
        public CgCreateAdorning(){
        }

        public CgCreateAdorning(long PlayerId, RecordAdorningMacro Adorning){
            this.PlayerId = PlayerId;
            this.Adorning = Adorning;
        }
        public long PlayerId{get;set;}

        public RecordAdorningMacro Adorning{get;set;}

        public override short Type{
            get{ return 106; }
        }


        public override string TypeName{
            get{ return "CG_CREATE_ADORNING"; }
        }


        protected override AbstractMacro NewLocal(short type){

            throw new ArgumentException("local " + type + "'s class does not exist");

        }

        public override void WriteImpl(Rudp.RudpBuffer buffer){

            MessageUtil.WriteInt64(buffer, PlayerId);

            MessageUtil.WriteMacro(buffer, Adorning);

        }

        public override void ReadImpl(Rudp.RudpBuffer buffer){

            PlayerId = MessageUtil.ReadInt64(buffer);
            Adorning = (RecordAdorningMacro) MessageUtil.ReadMacro(buffer);


        }



        public override bool Equals(object obj) {
			var other = obj as CgCreateAdorning;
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
			builder.Append ("CgCreateAdorning [");
			builder.Append ("PlayerId = ");
			builder.Append (PlayerId);
			builder.Append (", ");
			builder.Append ("Adorning = ");
			builder.Append (Adorning);
			builder.Append ("]");
			return builder.ToString();
		}
    }
}

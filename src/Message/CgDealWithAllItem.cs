using System;

namespace Message
{
	public class CgDealWithAllItem : AbstractNetMessage
	{
        //Auto Generate, Do NOT Edit.
        public CgDealWithAllItem(){
        }

        public CgDealWithAllItem(long PlayerId, byte OperationType){
            this.PlayerId = PlayerId;
            this.OperationType = OperationType;
        }
        public long PlayerId{get;set;}

        public byte OperationType{get;set;}

        public override short Type{
            get{ return 1110; }
        }


        public override string TypeName{
            get{ return "CG_DEAL_WITH_ALL_ITEM"; }
        }


        protected override AbstractMacro NewLocal(short type){

            throw new ArgumentException("local " + type + "'s class does not exist");

        }

        public override void WriteImpl(Rudp.RudpBuffer buffer){

            MessageUtil.WriteInt64(buffer, PlayerId);

            MessageUtil.WriteByte(buffer, OperationType);

        }

        public override void ReadImpl(Rudp.RudpBuffer buffer){

            PlayerId = MessageUtil.ReadInt64(buffer);
            OperationType = MessageUtil.ReadByte(buffer);


        }



        public override bool Equals(object obj) {
			var other = obj as CgDealWithAllItem;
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
			builder.Append ("CgDealWithAllItem [");
			builder.Append ("PlayerId = ");
			builder.Append (PlayerId);
			builder.Append (", ");
			builder.Append ("OperationType = ");
			builder.Append (OperationType);
			builder.Append ("]");
			return builder.ToString();
		}
    }
}

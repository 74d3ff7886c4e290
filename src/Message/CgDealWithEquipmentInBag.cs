using System;

namespace Message
{
	public class CgDealWithEquipmentInBag : AbstractNetMessage
	{
        //Auto Generate, Do NOT Edit.
        public CgDealWithEquipmentInBag(){
        }

        public CgDealWithEquipmentInBag(long PlayerId, int EquipId, byte Operation){
            this.PlayerId = PlayerId;
            this.EquipId = EquipId;
            this.Operation = Operation;
        }
        public long PlayerId{get;set;}

        public int EquipId{get;set;}

        /// <summary>
        /// 0穿上 1卸下 2出售 3出租 4锁住
        /// </summary>
        public byte Operation{get;set;}

        public override short Type{
            get{ return 169; }
        }


        public override string TypeName{
            get{ return "CG_DEAL_WITH_EQUIPMENT_IN_BAG"; }
        }


        protected override AbstractMacro NewLocal(short type){

            throw new ArgumentException("local " + type + "'s class does not exist");

        }

        public override void WriteImpl(Rudp.RudpBuffer buffer){

            MessageUtil.WriteInt64(buffer, PlayerId);

            MessageUtil.WriteInt32(buffer, EquipId);

            MessageUtil.WriteByte(buffer, Operation);

        }

        public override void ReadImpl(Rudp.RudpBuffer buffer){

            PlayerId = MessageUtil.ReadInt64(buffer);
            EquipId = MessageUtil.ReadInt32(buffer);
            Operation = MessageUtil.ReadByte(buffer);


        }



        public override bool Equals(object obj) {
			var other = obj as CgDealWithEquipmentInBag;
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
			builder.Append ("CgDealWithEquipmentInBag [");
			builder.Append ("PlayerId = ");
			builder.Append (PlayerId);
			builder.Append (", ");
			builder.Append ("EquipId = ");
			builder.Append (EquipId);
			builder.Append (", ");
			builder.Append ("Operation = ");
			builder.Append (Operation);
			builder.Append ("]");
			return builder.ToString();
		}
    }
}

using System;

namespace Message
{
	public class CgCreateEquipByName : AbstractNetMessage
	{
        //Auto Generate, Do NOT Edit.
        public CgCreateEquipByName(){
        }

        public CgCreateEquipByName(long PlayerId, int EquipName, byte CreateType){
            this.PlayerId = PlayerId;
            this.EquipName = EquipName;
            this.CreateType = CreateType;
        }
        public long PlayerId{get;set;}

        public int EquipName{get;set;}

        /// <summary>
        /// 0表示购买，1表示战斗获得
        /// </summary>
        public byte CreateType{get;set;}

        public override short Type{
            get{ return 172; }
        }


        public override string TypeName{
            get{ return "CG_CREATE_EQUIP_BY_NAME"; }
        }


        protected override AbstractMacro NewLocal(short type){

            throw new ArgumentException("local " + type + "'s class does not exist");

        }

        public override void WriteImpl(Rudp.RudpBuffer buffer){

            MessageUtil.WriteInt64(buffer, PlayerId);

            MessageUtil.WriteInt32(buffer, EquipName);

            MessageUtil.WriteByte(buffer, CreateType);

        }

        public override void ReadImpl(Rudp.RudpBuffer buffer){

            PlayerId = MessageUtil.ReadInt64(buffer);
            EquipName = MessageUtil.ReadInt32(buffer);
            CreateType = MessageUtil.ReadByte(buffer);


        }



        public override bool Equals(object obj) {
			var other = obj as CgCreateEquipByName;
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
			builder.Append ("CgCreateEquipByName [");
			builder.Append ("PlayerId = ");
			builder.Append (PlayerId);
			builder.Append (", ");
			builder.Append ("EquipName = ");
			builder.Append (EquipName);
			builder.Append (", ");
			builder.Append ("CreateType = ");
			builder.Append (CreateType);
			builder.Append ("]");
			return builder.ToString();
		}
    }
}

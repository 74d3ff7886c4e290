using System;

namespace Message
{
	public class CgCreateClan : AbstractNetMessage
	{
        //Auto Generate, Do NOT Edit.
        public CgCreateClan(){
        }

        public CgCreateClan(long PlayerId, ClanInfoMacro ClanInfo){
            this.PlayerId = PlayerId;
            this.ClanInfo = ClanInfo;
        }
        public long PlayerId{get;set;}

        public ClanInfoMacro ClanInfo{get;set;}

        public override short Type{
            get{ return 310; }
        }


        public override string TypeName{
            get{ return "CG_CREATE_CLAN"; }
        }


        protected override AbstractMacro NewLocal(short type){

            throw new ArgumentException("local " + type + "'s class does not exist");

        }

        public override void WriteImpl(Rudp.RudpBuffer buffer){

            MessageUtil.WriteInt64(buffer, PlayerId);

            MessageUtil.WriteMacro(buffer, ClanInfo);

        }

        public override void ReadImpl(Rudp.RudpBuffer buffer){

            PlayerId = MessageUtil.ReadInt64(buffer);
            ClanInfo = (ClanInfoMacro) MessageUtil.ReadMacro(buffer);


        }



        public override bool Equals(object obj) {
			var other = obj as CgCreateClan;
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
			builder.Append ("CgCreateClan [");
			builder.Append ("PlayerId = ");
			builder.Append (PlayerId);
			builder.Append (", ");
			builder.Append ("ClanInfo = ");
			builder.Append (ClanInfo);
			builder.Append ("]");
			return builder.ToString();
		}
    }
}

using System;

namespace Message
{
	public class CgCreateBuilding : AbstractNetMessage
	{
        //Auto Generate, Do NOT Edit.
        public CgCreateBuilding(){
        }

        public CgCreateBuilding(long PlayerId, RecordBuildingInfoMacro BuildingRecord){
            this.PlayerId = PlayerId;
            this.BuildingRecord = BuildingRecord;
        }
        public long PlayerId{get;set;}

        public RecordBuildingInfoMacro BuildingRecord{get;set;}

        public override short Type{
            get{ return 145; }
        }


        public override string TypeName{
            get{ return "CG_CREATE_BUILDING"; }
        }


        protected override AbstractMacro NewLocal(short type){

            throw new ArgumentException("local " + type + "'s class does not exist");

        }

        public override void WriteImpl(Rudp.RudpBuffer buffer){

            MessageUtil.WriteInt64(buffer, PlayerId);

            MessageUtil.WriteMacro(buffer, this.BuildingRecord);

        }

        public override void ReadImpl(Rudp.RudpBuffer buffer){

            PlayerId = MessageUtil.ReadInt64(buffer);
            this.BuildingRecord = (RecordBuildingInfoMacro) MessageUtil.ReadMacro(buffer);


        }



        public override bool Equals(object obj) {
			var other = obj as CgCreateBuilding;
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
			builder.Append ("CgCreateBuilding [");
			builder.Append ("PlayerId = ");
			builder.Append (PlayerId);
			builder.Append (", ");
			builder.Append ("BuildingRecord = ");
			builder.Append (this.BuildingRecord);
			builder.Append ("]");
			return builder.ToString();
		}
    }
}

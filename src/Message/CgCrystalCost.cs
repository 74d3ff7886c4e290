using System;

namespace Message
{
	public class CgCrystalCost : AbstractNetMessage
	{
        //Auto Generate, Do NOT Edit.
        public CgCrystalCost(){
        }

        public CgCrystalCost(long PlayerId, int CostCount, int Reasion){
            this.PlayerId = PlayerId;
            this.CostCount = CostCount;
            this.Reasion = Reasion;
        }
        public long PlayerId{get;set;}

        public int CostCount{get;set;}

        /// <summary>
        /// 理由
        /// </summary>
        public int Reasion{get;set;}

        public override short Type{
            get{ return 143; }
        }


        public override string TypeName{
            get{ return "CG_CRYSTAL_COST"; }
        }


        protected override AbstractMacro NewLocal(short type){

            throw new ArgumentException("local " + type + "'s class does not exist");

        }

        public override void WriteImpl(Rudp.RudpBuffer buffer){

            MessageUtil.WriteInt64(buffer, PlayerId);

            MessageUtil.WriteInt32(buffer, CostCount);

            MessageUtil.WriteInt32(buffer, Reasion);

        }

        public override void ReadImpl(Rudp.RudpBuffer buffer){

            PlayerId = MessageUtil.ReadInt64(buffer);
            CostCount = MessageUtil.ReadInt32(buffer);
            Reasion = MessageUtil.ReadInt32(buffer);


        }



        public override bool Equals(object obj) {
			var other = obj as CgCrystalCost;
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
			builder.Append ("CgCrystalCost [");
			builder.Append ("PlayerId = ");
			builder.Append (PlayerId);
			builder.Append (", ");
			builder.Append ("CostCount = ");
			builder.Append (CostCount);
			builder.Append (", ");
			builder.Append ("Reasion = ");
			builder.Append (Reasion);
			builder.Append ("]");
			return builder.ToString();
		}
    }
}

using System;
using System.Collections.Generic;

namespace Message
{
	public class CgDealWithNewEquipment : AbstractNetMessage
	{
        //Auto Generate, Do NOT Edit.
        public CgDealWithNewEquipment(){
        }

        public CgDealWithNewEquipment(long PlayerId, int[] EquipIdList, byte OperationType){
            this.PlayerId = PlayerId;
            this.EquipIdList = EquipIdList;
            this.OperationType = OperationType;
        }
        public long PlayerId{get;set;}

        /// <summary>
        /// 新装备Id
        /// </summary>
        public int[] EquipIdList{get;set;}

        /// <summary>
        /// 0选中 1放弃 2只添加到背包
        /// </summary>
        public byte OperationType{get;set;}

        public override short Type{
            get{ return 166; }
        }


        public override string TypeName{
            get{ return "CG_DEAL_WITH_NEW_EQUIPMENT"; }
        }


        protected override AbstractMacro NewLocal(short type){

            throw new ArgumentException("local " + type + "'s class does not exist");

        }

        public override void WriteImpl(Rudp.RudpBuffer buffer){

            MessageUtil.WriteInt64(buffer, PlayerId);

            if(EquipIdList == null){
                MessageUtil.WriteInt32(buffer, -1);
            }else{
                MessageUtil.WriteInt32(buffer, EquipIdList.Length);
                foreach(int item in EquipIdList){

                    MessageUtil.WriteInt32(buffer, item);

                }

            }
            MessageUtil.WriteByte(buffer, OperationType);

        }

        public override void ReadImpl(Rudp.RudpBuffer buffer){

            PlayerId = MessageUtil.ReadInt64(buffer);
            int length_EquipIdList = MessageUtil.ReadInt32(buffer);
            if(length_EquipIdList >= 0){
                var list_EquipIdList = new List<int>();
                for(int i = 0; i < length_EquipIdList; i++){
                    list_EquipIdList.Add(MessageUtil.ReadInt32(buffer));
                }
                EquipIdList = list_EquipIdList.ToArray();
            }
            OperationType = MessageUtil.ReadByte(buffer);


        }



        public override bool Equals(object obj) {
			var other = obj as CgDealWithNewEquipment;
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
			builder.Append ("CgDealWithNewEquipment [");
			builder.Append ("PlayerId = ");
			builder.Append (PlayerId);
			builder.Append (", ");
			builder.Append ("EquipIdList = ");
			builder.Append (EquipIdList);
			builder.Append (", ");
			builder.Append ("OperationType = ");
			builder.Append (OperationType);
			builder.Append ("]");
			return builder.ToString();
		}
    }
}

using System;

namespace Message
{
	public class CgDealWithItem : AbstractNetMessage
	{
        //Auto Generate, Do NOT Edit.
        public CgDealWithItem(){
        }

        public CgDealWithItem(long PlayerId, ItemMacro Item, byte OperationType){
            this.PlayerId = PlayerId;
            this.Item = Item;
            this.OperationType = OperationType;
        }
        public long PlayerId{get;set;}
        /// <summary>
        /// id表示所在背包 0
        /// </summary>

        public ItemMacro Item{get;set;}

        /// <summary>
        /// 0表示使用，1表示扔掉
        /// </summary>
        public byte OperationType{get;set;}

        public override short Type{
            get{ return 1102; }
        }


        public override string TypeName{
            get{ return "CG_DEAL_WITH_ITEM"; }
        }


        protected override AbstractMacro NewLocal(short type){

            throw new ArgumentException("local " + type + "'s class does not exist");

        }

        public override void WriteImpl(Rudp.RudpBuffer buffer){

            MessageUtil.WriteInt64(buffer, PlayerId);

            MessageUtil.WriteMacro(buffer, Item);

            MessageUtil.WriteByte(buffer, OperationType);

        }

        public override void ReadImpl(Rudp.RudpBuffer buffer){

            PlayerId = MessageUtil.ReadInt64(buffer);
            Item = (ItemMacro) MessageUtil.ReadMacro(buffer);
            OperationType = MessageUtil.ReadByte(buffer);


        }



        public override bool Equals(object obj) {
			var other = obj as CgDealWithItem;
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
			builder.Append ("CgDealWithItem [");
			builder.Append ("PlayerId = ");
			builder.Append (PlayerId);
			builder.Append (", ");
			builder.Append ("Item = ");
			builder.Append (Item);
			builder.Append (", ");
			builder.Append ("OperationType = ");
			builder.Append (OperationType);
			builder.Append ("]");
			return builder.ToString();
		}
    }
}

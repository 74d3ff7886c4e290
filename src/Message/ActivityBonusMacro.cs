/*
 * Carries a reward box, with its title, description, contents and closing time, to and from a Rudp
 * buffer. WriteImpl and ReadImpl walk the same fields in the same order: Id, Title, Description,
 * the nested BonusLocal, then OverTime. The two must change together, or later fields decode from
 * the wrong bytes. The nested bonus is written through the base class's WriteLocal and read back
 * through ReadLocal, and this class's NewLocal maps local type 1 to a new BonusLocal. BonusLocal
 * encodes its item list as a count followed by each ItemMacro.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    ///<summary>
    ///活动奖励内容相
    ///</summary>
    public class ActivityBonusMacro : AbstractMacro
    {
        /// <summary>
        /// Leaves every property at its default, zero or null, until it is assigned or filled by
        /// ReadImpl.
        /// </summary>
        public ActivityBonusMacro()
        {
        }
        
        public ActivityBonusMacro(int Id, string Title, string Description, ActivityBonusMacro.BonusLocal Bonus, int OverTime)
        {
            this.Id = Id;
            this.Title = Title;
            this.Description = Description;
            this.Bonus = Bonus;
            this.OverTime = OverTime;
        }
        ///<summary>
        ///宝箱ID
        ///</summary>
        public int Id { get; set; }
        
        ///<summary>
        ///宝箱标题
        ///</summary>
        public string Title { get; set; }
        
        ///<summary>
        ///宝箱描述
        ///</summary>
        public string Description { get; set; }
        
        ///<summary>
        ///宝箱内物品
        ///</summary>
        public ActivityBonusMacro.BonusLocal Bonus { get; set; }
        
        ///<summary>
        ///宝箱开启结束时间
        ///</summary>
        public int OverTime { get; set; }
        
        /// <summary>
        /// Fixed type code 141; each macro class in these files returns a different code.
        /// </summary>
        public override short MacroType
		{
            get
            {
                return 141;
            }
        }
        
        /// <summary>
        /// Builds an empty nested local from its type code. Code 1, the value BonusLocal.MacroType
        /// returns, gives a new BonusLocal, and any other code throws ArgumentException naming the
        /// code.
        /// </summary>
        protected override AbstractMacro NewLocal(short type)
        {
            switch(type)
            {
            case 1:
                return new BonusLocal();
            }
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }
        
        /// <summary>
        /// The order here fixes the wire layout: the 32-bit Id, two strings, the nested bonus, then
        /// the 32-bit OverTime, and ReadImpl must read them back in exactly this sequence.
        /// </summary>
        public override void WriteImpl(RudpBuffer buffer)
        {
            MessageUtil.WriteInt32(buffer, this.Id);
            MessageUtil.WriteString(buffer, this.Title);
            MessageUtil.WriteString(buffer, this.Description);
            // The bonus goes through the base class's local writing rather than
            // MessageUtil.WriteMacro, so it is paired with ReadLocal in ReadImpl.
            base.WriteLocal(buffer, this.Bonus);
            MessageUtil.WriteInt32(buffer, this.OverTime);
        }
        
        public override void ReadImpl(RudpBuffer buffer)
        {
            this.Id = MessageUtil.ReadInt32(buffer);
            this.Title = MessageUtil.ReadString(buffer);
            this.Description = MessageUtil.ReadString(buffer);
            // The cast throws InvalidCastException if the decoded local is some other macro type.
            this.Bonus = (ActivityBonusMacro.BonusLocal)base.ReadLocal(buffer);
            this.OverTime = MessageUtil.ReadInt32(buffer);
        }
        
        public override bool Equals(object obj)
        {
            ActivityBonusMacro tmp = obj as ActivityBonusMacro;
            if (tmp == null)
            {
            	return false;
            }
            bool isEquals = new EqualsBuilder().IsEquals;
            return isEquals;
        }
        
        public override int GetHashCode()
        {
            return new HashCodeBuilder().HashCode;
        }
        
        /// <summary>
        /// Formats as ActivityBonusMacro [Id = ..., Title = ..., Description = ..., Bonus = ...,
        /// OverTime = ...], with the Bonus part coming from BonusLocal.ToString; a null string or
        /// Bonus appends nothing after its label.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("ActivityBonusMacro [");
            sb.Append("Id = ");
            sb.Append(this.Id);
            sb.Append(", ");
            sb.Append("Title = ");
            sb.Append(this.Title);
            sb.Append(", ");
            sb.Append("Description = ");
            sb.Append(this.Description);
            sb.Append(", ");
            sb.Append("Bonus = ");
            sb.Append(this.Bonus);
            sb.Append(", ");
            sb.Append("OverTime = ");
            sb.Append(this.OverTime);
            sb.Append("]");
            return sb.ToString();
        }
        ///<summary>
        ///宝箱奖励
        ///</summary>
        public class BonusLocal : AbstractMacro
        {
            public BonusLocal()
            {
            }
            
            /// <summary>
            /// Stores the array reference as given; a null ItemArray is allowed and is written as a
            /// count of -1.
            /// </summary>
            public BonusLocal(int Crystal, int Title, ItemMacro[] ItemArray)
            {
                this.Crystal = Crystal;
                this.Title = Title;
                this.ItemArray = ItemArray;
            }
            ///<summary>
            ///钻石
            ///</summary>
            public int Crystal { get; set; }
            
            ///<summary>
            ///标题
            ///</summary>
            public int Title { get; set; }
            
            ///<summary>
            ///物品
            ///</summary>
            public ItemMacro[] ItemArray { get; set; }
            
            /// <summary>
            /// Code 1 matches the only case in ActivityBonusMacro.NewLocal, so the two have to
            /// change together.
            /// </summary>
            public override short MacroType
			{
                get
                {
                    return 1;
                }
            }
            
            /// <summary>
            /// BonusLocal has no nested locals of its own, so every code throws ArgumentException.
            /// </summary>
            protected override AbstractMacro NewLocal(short type)
            {
                throw new System.ArgumentException("local " + type + "'s class does not exist");
            }
            
            public override void WriteImpl(RudpBuffer buffer)
            {
                MessageUtil.WriteInt32(buffer, this.Crystal);
                MessageUtil.WriteInt32(buffer, this.Title);
                // A null array is marked by a count of -1, which ReadImpl tells apart from 0, an
                // empty array.
                if (this.ItemArray == null)
                {
                    MessageUtil.WriteInt32(buffer, -1);
                }
                else
                {
                    // Example: three items write the count 3 followed by three macros, each
                    // through MessageUtil.WriteMacro.
                    MessageUtil.WriteInt32(buffer, this.ItemArray.Length);
                    foreach (ItemMacro element in this.ItemArray)
                    {
                        MessageUtil.WriteMacro(buffer, element);
                    }
                }
            }
            
            public override void ReadImpl(RudpBuffer buffer)
            {
                this.Crystal = MessageUtil.ReadInt32(buffer);
                this.Title = MessageUtil.ReadInt32(buffer);
                // The count is read before the items. A negative count, as written for a null
                // array, skips the allocation and the loop, so on a new instance ItemArray stays
                // null.
                int length_ItemArray = MessageUtil.ReadInt32(buffer);
                if (length_ItemArray >= 0)
                {
                    this.ItemArray = new ItemMacro[length_ItemArray];
                    for (int i=0; i<length_ItemArray; i++)
                    {
                        // Each element is cast to ItemMacro, which throws InvalidCastException if
                        // another macro type was decoded.
                        this.ItemArray[i] = (ItemMacro)MessageUtil.ReadMacro(buffer);
                    }
                }
            }
            
            public override bool Equals(object obj)
            {
                BonusLocal tmp = obj as BonusLocal;
                if (tmp == null)
                {
                	return false;
                }
                bool isEquals = new EqualsBuilder().IsEquals;
                return isEquals;
            }
            
            public override int GetHashCode()
            {
                return new HashCodeBuilder().HashCode;
            }
            
            /// <summary>
            /// Formats as BonusLocal [Crystal = ..., Title = ..., ItemArray = ...]; this is also
            /// what the enclosing macro's ToString shows for Bonus.
            /// </summary>
            public override String ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("BonusLocal [");
                sb.Append("Crystal = ");
                sb.Append(this.Crystal);
                sb.Append(", ");
                sb.Append("Title = ");
                sb.Append(this.Title);
                sb.Append(", ");
                sb.Append("ItemArray = ");
                sb.Append(this.ItemArray);
                sb.Append("]");
                return sb.ToString();
            }
        }
    }
}

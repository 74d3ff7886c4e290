/*
 * Pairs an item id with a count and writes both as 4-byte integers to a Rudp.RudpBuffer, reading
 * them back in the same order. ItemListMacro writes and reads arrays of these, and its equality
 * check relies on this class's Equals.
 */
namespace Message
{
    /// <summary>
    /// <p>Generated Macro class
    /// <p>MacroType=155, groupName=itemMacro, className=ItemMacro
    /// </summary>
    public class ItemMacro : AbstractMacro
    {
    
        /// <summary>
        /// Created by MacroFactory.NewMacro for code 155, with ItemId and Count both 0 until they
        /// are set or read.
        /// </summary>
        public ItemMacro()
        {
        }
    
        public ItemMacro(int ItemId, int Count)
        {
            this.ItemId = ItemId;
            this.Count = Count;
        }
    
        public int ItemId { get; set; }
        public int Count { get; set; }
    
        public override short MacroType
        {
            get { return (short)Message.MacroType.ITEM_MACRO; }
        }
    
        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " +type+"'s class does not exist");
        }

        public override void WriteImpl(Rudp.RudpBuffer buffer)
        {
            // Eight bytes in all: ItemId first, then Count; ReadImpl must read them in this same
            // order.
            MessageUtil.WriteInt32(buffer, ItemId);
            MessageUtil.WriteInt32(buffer, Count);
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer)
        {
            ItemId = MessageUtil.ReadInt32(buffer);
            Count = MessageUtil.ReadInt32(buffer);
        }

        public override bool Equals(object obj)
        {
            ItemMacro other = obj as ItemMacro;
            if (other == null)
                return false;

            EqualsBuilder builder = new EqualsBuilder();
            // Equal only when builder.IsEquals holds and both ItemId and Count match, which gives
            // ItemListMacro its per-element comparison.
            return builder.IsEquals && ItemId == other.ItemId && Count == other.Count;
        }
    
        public override int GetHashCode()
        {
            HashCodeBuilder builder = new HashCodeBuilder();
            return builder.HashCode;
        }
    
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("ItemMacro [");
            sb.Append("ItemId = ");
            sb.Append(ItemId);
            sb.Append(", ");
            sb.Append("Count = ");
            sb.Append(Count);
            sb.Append("]");
            return sb.ToString();
        }
    }    
}

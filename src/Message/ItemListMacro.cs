/*
 * Wraps an array of ItemMacro entries and serialises it as a length prefix followed by each
 * element written as a whole macro. A null array is written as length -1 and an empty one as 0.
 * Equals compares the arrays element by element through ItemListEquals.
 */
namespace Message
{
    /// <summary>
    /// <p>Generated Macro class
    /// <p>MacroType=156, groupName=itemListMacro, className=ItemListMacro
    /// </summary>
    public class ItemListMacro : AbstractMacro
    {
    
        public ItemListMacro()
        {
        }
    
        public ItemListMacro(ItemMacro[] ItemList)
        {
            this.ItemList = ItemList;
        }
    
        public ItemMacro[] ItemList { get; set; }
    
        public override short MacroType
        {
            get { return (short)Message.MacroType.ITEM_LIST_MACRO; }
        }
    
        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " +type+"'s class does not exist");
        }

        public override void WriteImpl(Rudp.RudpBuffer buffer)
        {
            // -1 marks a null array, so the reader can tell it apart from an empty one, which
            // writes 0.
            if (ItemList == null)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                // Example: two items {1,5} and {2,3} write the count 2, then two macros through
                // WriteMacro; a null list writes only -1.
                MessageUtil.WriteInt32(buffer, ItemList.Length);
                foreach (ItemMacro elem in ItemList)
                {
                    MessageUtil.WriteMacro(buffer, elem);
                }
            }
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer)
        {
            int ItemListSize = MessageUtil.ReadInt32(buffer);
            // A negative count skips allocation and leaves ItemList as it was, which on a new
            // instance is null. A count of 0 yields an empty array, so null and empty stay
            // distinct after a round trip.
            if (ItemListSize >= 0)
            {
                ItemList = new ItemMacro[ItemListSize];
                for (int i = 0; i < ItemListSize; i++)
                {
                    // Each element is read as a complete macro and cast; a macro of any other
                    // class in this position throws InvalidCastException.
                    ItemList[i] = (ItemMacro)MessageUtil.ReadMacro(buffer);
                }
            }
        }

        public override bool Equals(object obj)
        {
            ItemListMacro other = obj as ItemListMacro;
            if (other == null)
                return false;

            EqualsBuilder builder = new EqualsBuilder();
            return builder.IsEquals && ItemListEquals(ItemList, other.ItemList);
        }

        /// <summary>
        /// Equal when both arrays are the same reference, including both null. Unequal when only
        /// one is null or the lengths differ. Otherwise the elements are compared pairwise with
        /// object.Equals, which handles null elements and otherwise calls ItemMacro.Equals; for
        /// example, [{1,5}] against [{1,5}] is true and against [{1,6}] is false.
        /// </summary>
        private static bool ItemListEquals(ItemMacro[] a, ItemMacro[] b)
        {
            if (a == b)
                return true;
            if (a == null || b == null || a.Length != b.Length)
                return false;
            for (int i = 0; i < a.Length; i++)
            {
                if (!object.Equals(a[i], b[i]))
                    return false;
            }
            return true;
        }
    
        public override int GetHashCode()
        {
            HashCodeBuilder builder = new HashCodeBuilder();
            return builder.HashCode;
        }
    
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("ItemListMacro [");
            sb.Append("ItemList = ");
            sb.Append(ItemList);
            sb.Append("]");
            return sb.ToString();
        }
    }    
}

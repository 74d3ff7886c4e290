/*
 * Carries one notice: an id, an order weight, short and long titles, raw content bytes and a read
 * flag. The content is framed by a length prefix of -1 for null, and its bytes are written one at
 * a time. The read flag comes after the content, so a reader must consume exactly the announced
 * number of bytes before it reaches that flag.
 */
namespace Message
{
    /// <summary>
    /// <p>Generated Macro class
    /// <p>MacroType=139, groupName=noticeMacro, className=NoticeMacro
    /// </summary>
    public class NoticeMacro : AbstractMacro
    {
    
        /// <summary>
        /// MacroFactory.NewMacro uses this constructor for code 139, so Content starts null and
        /// Read starts false.
        /// </summary>
        public NoticeMacro()
        {
        }
    
        /// <summary>
        /// Content is stored as the given array reference; later changes made through the caller's
        /// array show up here and in what WriteImpl sends.
        /// </summary>
        public NoticeMacro(int Id, int OrderWeight, string ShortTitle, string LongTitle, byte[] Content, bool Read)
        {
            this.Id = Id;
            this.OrderWeight = OrderWeight;
            this.ShortTitle = ShortTitle;
            this.LongTitle = LongTitle;
            this.Content = Content;
            this.Read = Read;
        }
    
        public int Id { get; set; }
        public int OrderWeight { get; set; }
        public string ShortTitle { get; set; }
        public string LongTitle { get; set; }
        public byte[] Content { get; set; }
        public bool Read { get; set; }
    
        public override short MacroType
        {
            get { return (short)Message.MacroType.NOTICE_MACRO; }
        }
    
        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " +type+"'s class does not exist");
        }

        public override void WriteImpl(Rudp.RudpBuffer buffer)
        {
            // Two 4-byte integers and two strings come first, ahead of the variable-length content
            // block.
            MessageUtil.WriteInt32(buffer, Id);
            MessageUtil.WriteInt32(buffer, OrderWeight);
            MessageUtil.WriteString(buffer, ShortTitle);
            MessageUtil.WriteString(buffer, LongTitle);
            // -1 distinguishes a null Content from an empty array, which writes the count 0 and no
            // bytes.
            if (Content == null)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                // Example: Content {7,8,9} writes the count 3, then three single bytes, then the
                // Read flag; the block takes 4 + 3 bytes before the flag.
                MessageUtil.WriteInt32(buffer, Content.Length);
                foreach (byte elem in Content)
                {
                    MessageUtil.WriteByte(buffer, elem);
                }
            }
            // Read comes after the content block, so any mismatch between the count and the bytes
            // written would shift this flag.
            MessageUtil.WriteBool(buffer, Read);
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer)
        {
            Id = MessageUtil.ReadInt32(buffer);
            OrderWeight = MessageUtil.ReadInt32(buffer);
            ShortTitle = MessageUtil.ReadString(buffer);
            LongTitle = MessageUtil.ReadString(buffer);
            // Reads the length prefix written by WriteImpl: -1 for null, otherwise the number of
            // bytes that follow.
            int ContentSize = MessageUtil.ReadInt32(buffer);
            // A negative count leaves Content as it was, which on a new instance is null; 0
            // produces an empty array.
            if (ContentSize >= 0)
            {
                Content = new byte[ContentSize];
                for (int i = 0; i < ContentSize; i++)
                {
                    Content[i] = MessageUtil.ReadByte(buffer);
                }
            }
            // Read only after exactly ContentSize bytes have been taken, which keeps this flag
            // aligned with where WriteImpl put it.
            Read = MessageUtil.ReadBool(buffer);
        }

        public override bool Equals(object obj)
        {
            NoticeMacro other = obj as NoticeMacro;
            if (other == null)
                return false;

            EqualsBuilder builder = new EqualsBuilder();
            return builder.IsEquals;
        }
    
        public override int GetHashCode()
        {
            HashCodeBuilder builder = new HashCodeBuilder();
            return builder.HashCode;
        }
    
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("NoticeMacro [");
            sb.Append("Id = ");
            sb.Append(Id);
            sb.Append(", ");
            sb.Append("OrderWeight = ");
            sb.Append(OrderWeight);
            sb.Append(", ");
            sb.Append("ShortTitle = ");
            sb.Append(ShortTitle);
            sb.Append(", ");
            sb.Append("LongTitle = ");
            sb.Append(LongTitle);
            sb.Append(", ");
            sb.Append("Content = ");
            sb.Append(Content);
            sb.Append(", ");
            sb.Append("Read = ");
            sb.Append(Read);
            sb.Append("]");
            return sb.ToString();
        }
    }    
}

/*
 * Holds one activity notice and converts it to and from a Rudp buffer. WriteImpl and ReadImpl
 * handle the twelve properties in the same fixed order: a 32-bit integer for each int, a single
 * byte for Status, booleans for Hot and Read, and MessageUtil strings for the three text fields.
 * The Content bytes are the one variable-length part: a 32-bit count, -1 when Content is null,
 * followed by one byte per element. NewLocal accepts no local types.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    ///<summary>
    ///活动公告相关
    ///</summary>
    public class ActivityNoticeMacro : AbstractMacro
    {
        public ActivityNoticeMacro()
        {
        }
        
        /// <summary>
        /// Copies each argument into its property. Content is stored by reference, so later changes
        /// to the caller's array show up in what WriteImpl sends.
        /// </summary>
        public ActivityNoticeMacro(int Id, int OrderWeight, int ActivityStartTime, int ActivityOverTime, byte Status, string ShortTitle, string LongTitle, int JumpButtonType, string JumpButtonUrl, bool Hot, byte[] Content, bool Read)
        {
            this.Id = Id;
            this.OrderWeight = OrderWeight;
            this.ActivityStartTime = ActivityStartTime;
            this.ActivityOverTime = ActivityOverTime;
            this.Status = Status;
            this.ShortTitle = ShortTitle;
            this.LongTitle = LongTitle;
            this.JumpButtonType = JumpButtonType;
            this.JumpButtonUrl = JumpButtonUrl;
            this.Hot = Hot;
            this.Content = Content;
            this.Read = Read;
        }
        ///<summary>
        ///公告Id
        ///</summary>
        public int Id { get; set; }
        
        ///<summary>
        ///权重
        ///</summary>
        public int OrderWeight { get; set; }
        
        ///<summary>
        ///活动开启时间(秒)
        ///</summary>
        public int ActivityStartTime { get; set; }
        
        ///<summary>
        ///活动结束时间(秒)
        ///</summary>
        public int ActivityOverTime { get; set; }
        
        ///<summary>
        ///状态:0未开启,1开启
        ///</summary>
        public byte Status { get; set; }
        
        ///<summary>
        ///短标题:左侧列表标题
        ///</summary>
        public string ShortTitle { get; set; }
        
        ///<summary>
        ///长标题:顶部文字
        ///</summary>
        public string LongTitle { get; set; }
        
        ///<summary>
        ///跳转按钮类型：1不需要，2内置按钮业务
        ///</summary>
        public int JumpButtonType { get; set; }
        
        ///<summary>
        ///跳转按钮链接:url字符串，自由扩展
        ///</summary>
        public string JumpButtonUrl { get; set; }
        
        ///<summary>
        ///true:红色为热，false:蓝色为新
        ///</summary>
        public bool Hot { get; set; }
        
        ///<summary>
        ///gzip压缩后的html正文
        ///</summary>
        public byte[] Content { get; set; }
        
        ///<summary>
        ///客户端是否已读过
        ///</summary>
        public bool Read { get; set; }
        
        /// <summary>
        /// Fixed type code 140, distinct from the other macro codes in these files.
        /// </summary>
        public override short MacroType
		{
            get
            {
                return 140;
            }
        }
        
        /// <summary>
        /// This macro has no nested locals, so any code throws ArgumentException.
        /// </summary>
        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }
        
        /// <summary>
        /// The field order here is the wire layout and has to match ReadImpl step for step;
        /// inserting or reordering a field shifts every later read.
        /// </summary>
        public override void WriteImpl(RudpBuffer buffer)
        {
            MessageUtil.WriteInt32(buffer, this.Id);
            MessageUtil.WriteInt32(buffer, this.OrderWeight);
            MessageUtil.WriteInt32(buffer, this.ActivityStartTime);
            MessageUtil.WriteInt32(buffer, this.ActivityOverTime);
            MessageUtil.WriteByte(buffer, this.Status);
            MessageUtil.WriteString(buffer, this.ShortTitle);
            MessageUtil.WriteString(buffer, this.LongTitle);
            MessageUtil.WriteInt32(buffer, this.JumpButtonType);
            MessageUtil.WriteString(buffer, this.JumpButtonUrl);
            MessageUtil.WriteBool(buffer, this.Hot);
            // Null content is sent as the count -1, so the reader can tell it from an empty array,
            // which is sent as 0.
            if (this.Content == null)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                // Each byte is written on its own after the count; for example, content of two
                // bytes produces the count 2 and then those two bytes.
                MessageUtil.WriteInt32(buffer, this.Content.Length);
                foreach (byte element in this.Content)
                {
                    MessageUtil.WriteByte(buffer, element);
                }
            }
            MessageUtil.WriteBool(buffer, this.Read);
        }
        
        public override void ReadImpl(RudpBuffer buffer)
        {
            this.Id = MessageUtil.ReadInt32(buffer);
            this.OrderWeight = MessageUtil.ReadInt32(buffer);
            this.ActivityStartTime = MessageUtil.ReadInt32(buffer);
            this.ActivityOverTime = MessageUtil.ReadInt32(buffer);
            this.Status = MessageUtil.ReadByte(buffer);
            this.ShortTitle = MessageUtil.ReadString(buffer);
            this.LongTitle = MessageUtil.ReadString(buffer);
            this.JumpButtonType = MessageUtil.ReadInt32(buffer);
            this.JumpButtonUrl = MessageUtil.ReadString(buffer);
            this.Hot = MessageUtil.ReadBool(buffer);
            // A count of -1 skips the allocation and the loop and leaves Content untouched, and
            // Read is then read directly after the count; a count of 0 gives an empty array.
            int length_Content = MessageUtil.ReadInt32(buffer);
            if (length_Content >= 0)
            {
                this.Content = new byte[length_Content];
                for (int i=0; i<length_Content; i++)
                {
                    this.Content[i] = MessageUtil.ReadByte(buffer);
                }
            }
            // Read comes last, after the content bytes, so the Content count must be exact for
            // this flag to line up.
            this.Read = MessageUtil.ReadBool(buffer);
        }
        
        public override bool Equals(object obj)
        {
            ActivityNoticeMacro tmp = obj as ActivityNoticeMacro;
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
        /// Lists every property in declaration order as ActivityNoticeMacro [Id = ..., ..., Read =
        /// ...], each separated by a comma.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("ActivityNoticeMacro [");
            sb.Append("Id = ");
            sb.Append(this.Id);
            sb.Append(", ");
            sb.Append("OrderWeight = ");
            sb.Append(this.OrderWeight);
            sb.Append(", ");
            sb.Append("ActivityStartTime = ");
            sb.Append(this.ActivityStartTime);
            sb.Append(", ");
            sb.Append("ActivityOverTime = ");
            sb.Append(this.ActivityOverTime);
            sb.Append(", ");
            sb.Append("Status = ");
            sb.Append(this.Status);
            sb.Append(", ");
            sb.Append("ShortTitle = ");
            sb.Append(this.ShortTitle);
            sb.Append(", ");
            sb.Append("LongTitle = ");
            sb.Append(this.LongTitle);
            sb.Append(", ");
            sb.Append("JumpButtonType = ");
            sb.Append(this.JumpButtonType);
            sb.Append(", ");
            sb.Append("JumpButtonUrl = ");
            sb.Append(this.JumpButtonUrl);
            sb.Append(", ");
            sb.Append("Hot = ");
            sb.Append(this.Hot);
            sb.Append(", ");
            sb.Append("Content = ");
            sb.Append(this.Content);
            sb.Append(", ");
            sb.Append("Read = ");
            sb.Append(this.Read);
            sb.Append("]");
            return sb.ToString();
        }
    }
}

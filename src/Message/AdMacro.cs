/*
 * Carries an advert type with its title and content text through a Rudp buffer, writing and
 * reading the int type followed by the two strings in the same order.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    ///<summary>
    ///广告数据
    ///</summary>
    public class AdMacro : AbstractMacro
    {
        public AdMacro()
        {
        }
        
        public AdMacro(int AdType, string Title, string Content)
        {
            this.AdType = AdType;
            this.Title = Title;
            this.Content = Content;
        }
        ///<summary>
        ///广告类型
        ///</summary>
        public int AdType { get; set; }
        
        ///<summary>
        ///标题
        ///</summary>
        public string Title { get; set; }
        
        /// <summary>
        /// Content is written after Title, so the two strings must keep this order in both
        /// WriteImpl and ReadImpl.
        /// </summary>
        public string Content { get; set; }
        
        /// <summary>
        /// Fixed type code 143, distinct from the other macro codes in these files.
        /// </summary>
        public override short MacroType
		{
            get
            {
                return 143;
            }
        }
        
        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }
        
        public override void WriteImpl(RudpBuffer buffer)
        {
            MessageUtil.WriteInt32(buffer, this.AdType);
            MessageUtil.WriteString(buffer, this.Title);
            MessageUtil.WriteString(buffer, this.Content);
        }
        
        public override void ReadImpl(RudpBuffer buffer)
        {
            this.AdType = MessageUtil.ReadInt32(buffer);
            this.Title = MessageUtil.ReadString(buffer);
            this.Content = MessageUtil.ReadString(buffer);
        }
        
        /// <summary>
        /// Equal only when the other object is an AdMacro with the same AdType and the same Title
        /// and Content by string.Equals, where two nulls count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            AdMacro tmp = obj as AdMacro;
            if (tmp == null)
            {
            	return false;
            }
            bool isEquals = this.AdType == tmp.AdType && string.Equals(this.Title, tmp.Title) && string.Equals(this.Content, tmp.Content);
            return isEquals;
        }
        
        public override int GetHashCode()
        {
            return new HashCodeBuilder().HashCode;
        }
        
        /// <summary>
        /// Formats as AdMacro [AdType = ..., Title = ..., Content = ...]; a null string appends
        /// nothing after its label.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("AdMacro [");
            sb.Append("AdType = ");
            sb.Append(this.AdType);
            sb.Append(", ");
            sb.Append("Title = ");
            sb.Append(this.Title);
            sb.Append(", ");
            sb.Append("Content = ");
            sb.Append(this.Content);
            sb.Append("]");
            return sb.ToString();
        }
    }
}

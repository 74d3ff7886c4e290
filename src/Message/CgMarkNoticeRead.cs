/*
 * Carries a player id plus an int array as message code 703. WriteImpl writes PlayerId, then the
 * array length (or -1 when the array is null), then each element. ReadImpl reads the same sequence
 * and rebuilds the array only when the length is zero or more.
 */
using System;
using System.Collections.Generic;
using Rudp;
using System.Text;


namespace Message
{
    public class CgMarkNoticeRead : AbstractNetMessage
    {       
        public CgMarkNoticeRead()
        {           
        }
        public CgMarkNoticeRead(long PlayerId, int[] ReadArray)
        {    
            this.PlayerId = PlayerId;           
            this.ReadArray = ReadArray;
        }
        
        //Getter&Setters
        public long PlayerId { get; set; }
        
        public int[] ReadArray { get; set; }
        
        public override short Type
        {
            get
            {
                return 703;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_MARK_NOTICE_READ";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
			throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {            
            MessageUtil.WriteInt64(buffer, PlayerId);
                        
			// Writing -1 for null lets the reader tell "no array" apart from an empty array, which
			// goes out as length 0.
			if(ReadArray == null)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
				MessageUtil.WriteInt32(buffer, ReadArray.Length);
				// Elements follow the length in array order; for example, {7} becomes 1 and then
				// 7.
				foreach (int msg in ReadArray)
				{
				    MessageUtil.WriteInt32(buffer, msg);
				}
            }        
        }
        public override void ReadImpl(RudpBuffer buffer)
        {           
			PlayerId = MessageUtil.ReadInt64(buffer);
			         
			int ReadArrayLength = MessageUtil.ReadInt32(buffer);
            // With length -1 nothing more is read and ReadArray is left untouched; with length 0
            // it becomes an empty array.
            if(ReadArrayLength >= 0)
			{
			    List<int> ReadList = new List<int>();
			    // Reads exactly the announced number of ints, one MessageUtil.ReadInt32 call per
			    // element, in the order they were written.
			    for(int i = 0; i < ReadArrayLength; i++)
			    {
			        ReadList.Add(MessageUtil.ReadInt32(buffer));
			    }
			    ReadArray = ReadList.ToArray();
            }			
        }

        public override bool Equals(System.Object obj)
        {
            CgMarkNoticeRead other = obj as CgMarkNoticeRead;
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
            StringBuilder str = new StringBuilder();
            
            str.Append("CgMarkNoticeRead [");

            str.Append("PlayerId = ");

            str.Append(PlayerId);

            str.Append(", ");

            str.Append("ReadArray = ");

            // The array is passed to Append as a whole, so the text comes from the array's own
            // ToString and not from its elements.
            str.Append(ReadArray);

            str.Append("]");

			return str.ToString();
        }
    }
}

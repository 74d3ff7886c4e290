/*
 * Carries one network message whose whole payload is a single array of NoticeMacro. WriteImpl
 * sends an Int32 count, with -1 for null, and then each macro. ReadImpl reads the count and
 * rebuilds the array only when the count is zero or more. A negative count leaves the property
 * untouched.
 */
using System;
using UnityEngine;
using Rudp;
using System.Text;
using Message;

namespace Message
{
    public class GcAllNoticeList : AbstractNetMessage
    {

        public GcAllNoticeList() {
        }

        /// <summary>
        /// Keeps the caller's array reference. It is not copied.
        /// </summary>
        public GcAllNoticeList(NoticeMacro[] NoticeArray) {
            this.NoticeArray = NoticeArray;
          }

        public NoticeMacro[] NoticeArray { get; set; }


        /**
         * <summary>message type</summary>
         */
        public override short Type {
            get { return 701; }
        }


        /**
         * <summary>message type name</summary>
         */
        public override string TypeName {
            get { return "GC_ALL_NOTICE_LIST"; }
        }

        /**
         * <summary>Create new local macro</summary>
         */
        protected override AbstractMacro NewLocal(short type) {
            // Every type code throws ArgumentException, so no local macro classes come from this
            // message.
            throw new ArgumentException("local " + type + "'s class does not exist");
        }

        /**
         * <summary>Serialize data</summary>
         * 
         * <param name = "buffer">RudpBuffer</param>
         */
        public override void WriteImpl(RudpBuffer buffer) {
			// Null is sent as count -1 with no items.
			if (NoticeArray == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				// For example, three notices produce Int32 3 followed by three macros.
				MessageUtil.WriteInt32(buffer, NoticeArray.Length);
				foreach (NoticeMacro item0 in NoticeArray) {
					MessageUtil.WriteMacro(buffer, item0);
				}
			}
        }



        /**
         * <summary>Deserialize data</summary>
         * 
         * <param name = "buffer">RudpBuffer</param>
         */
        public override void ReadImpl(RudpBuffer buffer) {
			int NoticeArrayLength = MessageUtil.ReadInt32(buffer);
			// A negative count skips allocation, so NoticeArray keeps its prior value, which is
			// null on a new instance. A count of 0 gives an empty array.
			if (NoticeArrayLength >= 0) {
				NoticeArray = new NoticeMacro[NoticeArrayLength];
				for (int i0 = 0; i0 < NoticeArrayLength; i0++) {
					// The cast throws InvalidCastException if the buffer holds a different macro
					// class here.
					NoticeArray[i0] = (NoticeMacro)MessageUtil.ReadMacro(buffer);
				}
			}
        }



        /**
         * <summary>Check equals with another object</summary>
         * 
         * <param name = "obj">Another object</param>
         * <returns>Return true if equals another object</returns>
         */
    	public override bool Equals(object obj) 
    	{
    		// Returns false for null or any non-GcAllNoticeList argument.
    		GcAllNoticeList that = obj as GcAllNoticeList;
    		if (that == null) {
    			return false;
    		}
    		
    		bool result = new EqualsBuilder()
                .IsEquals;
    		
    		return result;
    	}

    	public override int GetHashCode() 
    	{
    		return new HashCodeBuilder()
                .HashCode;
    	}
    
    	public override string ToString() 
    	{	
    		StringBuilder sb = new StringBuilder();
    		sb.Append("GcAllNoticeList [");
    		
    		sb.Append("NoticeArray = ");
    		// Appends the array's type name, not its notices, or nothing when the array is null.
    		sb.Append(NoticeArray);
    		
    		sb.Append("]");
    		return sb.ToString();
    	}
    }
}

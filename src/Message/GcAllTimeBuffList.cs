/*
 * Carries one network message made of a single TimeBuffMacro array. WriteImpl emits an Int32
 * count, with -1 marking a null array, and then each macro. ReadImpl reads that count first and
 * builds the array only when it is zero or more, filling it in index order. The order of the count
 * and the items must stay the same on both sides.
 */
using System;
using UnityEngine;
using Rudp;
using System.Text;
using Message;

namespace Message
{
    public class GcAllTimeBuffList : AbstractNetMessage
    {

        public GcAllTimeBuffList() {
        }

        /// <summary>
        /// Assigns the given array by reference, without copying it.
        /// </summary>
        public GcAllTimeBuffList(TimeBuffMacro[] TimeBuffArray) {
            this.TimeBuffArray = TimeBuffArray;
          }

        public TimeBuffMacro[] TimeBuffArray { get; set; }


        /**
         * <summary>message type</summary>
         */
        public override short Type {
            get { return 1005; }
        }


        /**
         * <summary>message type name</summary>
         */
        public override string TypeName {
            get { return "GC_ALL_TIME_BUFF_LIST"; }
        }

        /**
         * <summary>Create new local macro</summary>
         */
        protected override AbstractMacro NewLocal(short type) {
            // Any type code leads to ArgumentException, so this message defines no local macro
            // classes.
            throw new ArgumentException("local " + type + "'s class does not exist");
        }

        /**
         * <summary>Serialize data</summary>
         * 
         * <param name = "buffer">RudpBuffer</param>
         */
        public override void WriteImpl(RudpBuffer buffer) {
			// The -1 sentinel lets the reader tell a null array from an empty one.
			if (TimeBuffArray == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				// For example, one buff produces Int32 1 followed by that one macro.
				MessageUtil.WriteInt32(buffer, TimeBuffArray.Length);
				foreach (TimeBuffMacro item0 in TimeBuffArray) {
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
			int TimeBuffArrayLength = MessageUtil.ReadInt32(buffer);
			// A negative count skips the block, leaving TimeBuffArray as it was. A count of 0
			// creates an empty array.
			if (TimeBuffArrayLength >= 0) {
				TimeBuffArray = new TimeBuffMacro[TimeBuffArrayLength];
				for (int i0 = 0; i0 < TimeBuffArrayLength; i0++) {
					// The cast throws InvalidCastException on a macro of another class.
					TimeBuffArray[i0] = (TimeBuffMacro)MessageUtil.ReadMacro(buffer);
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
    		// Null and non-GcAllTimeBuffList arguments give false.
    		GcAllTimeBuffList that = obj as GcAllTimeBuffList;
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
    		sb.Append("GcAllTimeBuffList [");
    		
    		sb.Append("TimeBuffArray = ");
    		// Shows the array type name, not the buffs.
    		sb.Append(TimeBuffArray);
    		
    		sb.Append("]");
    		return sb.ToString();
    	}
    }
}

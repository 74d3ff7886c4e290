/*
 * Message type 1006 that carries two arrays: TimeBuffMacro entries and plain Int32 values. Each
 * array is written as an Int32 count followed by its elements, with -1 for null, and the macros
 * come first. ReadImpl reads both arrays in the same order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Common.Utils;

using Rudp;

namespace Message {
	public class GcTimeBuffUpdatedList : AbstractNetMessage {
		public GcTimeBuffUpdatedList() {
		}
		public GcTimeBuffUpdatedList(TimeBuffMacro[] AddedOrUpdatedArray, int[] RemovedArray) {
			this.AddedOrUpdatedArray = AddedOrUpdatedArray;
			this.RemovedArray = RemovedArray;
		}
		public TimeBuffMacro[] AddedOrUpdatedArray { get; set; }
		public int[] RemovedArray { get; set; }
		public override short Type { get { return 1006;} }
		public override string TypeName { get { return "GC_TIME_BUFF_UPDATED_LIST";} }
		/// <summary>
		/// This message has no local macro types, so any call throws ArgumentException naming the
		/// type.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}		
		public override void WriteImpl(RudpBuffer buffer) {
			// Count -1 encodes a null array, while count 0 encodes an empty one.
			if(AddedOrUpdatedArray == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, AddedOrUpdatedArray.Length);
				foreach(TimeBuffMacro _v_ in AddedOrUpdatedArray) {
					MessageUtil.WriteMacro(buffer, _v_);
				}
			}			
			if(RemovedArray == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				// The Int32 values are written directly with no macro framing. For example, [4, 9]
				// writes 2, 4, 9.
				MessageUtil.WriteInt32(buffer, RemovedArray.Length);
				foreach(int _v_ in RemovedArray) {
					MessageUtil.WriteInt32(buffer, _v_);
				}
			}
		}
		public override void ReadImpl(RudpBuffer buffer) {
			{
				// A negative count leaves AddedOrUpdatedArray unchanged. Count 0 gives an empty
				// array.
				int len = MessageUtil.ReadInt32(buffer);
				if(len >= 0) {
					List<TimeBuffMacro> list = new List<TimeBuffMacro>();
					for(int i=0;i<len;i++) {
						list.Add((TimeBuffMacro)MessageUtil.ReadMacro(buffer));
					}
					AddedOrUpdatedArray = list.ToArray();
				}
			}
			{
				int len = MessageUtil.ReadInt32(buffer);
				if(len >= 0) {
					List<int> list = new List<int>();
					for(int i=0;i<len;i++) {
						// Each element is read as a bare Int32, mirroring the write loop.
						list.Add(MessageUtil.ReadInt32(buffer));
					}
					RemovedArray = list.ToArray();
				}
			}
		}
		public override bool Equals(object obj) {
			GcTimeBuffUpdatedList tmp = obj as GcTimeBuffUpdatedList;
			if (tmp == null) {
				return false;
			}
			bool equals = new EqualsBuilder()
				.IsEquals;
			return equals;  
		}

		
		public override int GetHashCode() {
			return new HashCodeBuilder()
				.HashCode;
		}
		
		public override string ToString() {
			StringBuilder buffer = new StringBuilder();
			buffer.Append("GcTimeBuffUpdatedList [");
			buffer.Append("AddedOrUpdatedArray = ");
			buffer.Append(AddedOrUpdatedArray);
			buffer.Append(", ");
			buffer.Append("RemovedArray = ");
			buffer.Append(RemovedArray);
			buffer.Append("]");
			return buffer.ToString();
		}
	}

}

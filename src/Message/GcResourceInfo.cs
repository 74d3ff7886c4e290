/*
 * Message type 130 holding one array of RecordResourceProducingMacro. The array is written as an
 * Int32 count plus one macro per element, with -1 standing for null. ReadImpl rebuilds the array
 * from that same layout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Common.Utils;

using Rudp;

namespace Message {
	public class GcResourceInfo : AbstractNetMessage {
		public GcResourceInfo() {
		}
		public GcResourceInfo(RecordResourceProducingMacro[] ResourceProducingRecords) {
			this.ResourceProducingRecords = ResourceProducingRecords;
		}
		public RecordResourceProducingMacro[] ResourceProducingRecords { get; set; }
		public override short Type { get { return 130;} }
		public override string TypeName { get { return "GC_RESOURCE_INFO";} }
		/// <summary>
		/// No local macro types exist for this message, so any call throws ArgumentException.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}		
		public override void WriteImpl(RudpBuffer buffer) {
			// Count -1 marks a null array. An empty array instead writes count 0 and no elements.
			if(ResourceProducingRecords == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, ResourceProducingRecords.Length);
				foreach(RecordResourceProducingMacro _v_ in ResourceProducingRecords) {
					MessageUtil.WriteMacro(buffer, _v_);
				}
			}
		}
		public override void ReadImpl(RudpBuffer buffer) {
			{
				int len = MessageUtil.ReadInt32(buffer);
				// For example, count 3 reads three macros and stores a three-element array. Count
				// -1 skips the block and leaves the property untouched.
				if(len >= 0) {
					List<RecordResourceProducingMacro> list = new List<RecordResourceProducingMacro>();
					for(int i=0;i<len;i++) {
						// Each decoded macro must be a RecordResourceProducingMacro, or the cast
						// throws InvalidCastException.
						list.Add((RecordResourceProducingMacro)MessageUtil.ReadMacro(buffer));
					}
					ResourceProducingRecords = list.ToArray();
				}
			}
		}
		public override bool Equals(object obj) {
			GcResourceInfo tmp = obj as GcResourceInfo;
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
			buffer.Append("GcResourceInfo [");
			buffer.Append("ResourceProducingRecords = ");
			buffer.Append(ResourceProducingRecords);
			buffer.Append("]");
			return buffer.ToString();
		}
	}

}

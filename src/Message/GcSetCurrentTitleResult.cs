/*
 * Message type 179 with two fields, a bool Result followed by an Int32 CurrentTitle. The reader
 * takes them in the same order the writer emits them, so swapping either pair would decode the
 * wrong values.
 */
using System;
using System.Text;
using Common.Utils;

using Rudp;

namespace Message {
	public class GcSetCurrentTitleResult : AbstractNetMessage {
		public GcSetCurrentTitleResult() {
		}
		public GcSetCurrentTitleResult(bool Result, int CurrentTitle) {
			this.Result = Result;
			this.CurrentTitle = CurrentTitle;
		}
		public bool Result { get; set; }
		public int CurrentTitle { get; set; }
		public override short Type { get { return 179;} }
		public override string TypeName { get { return "GC_SET_CURRENT_TITLE_RESULT";} }
		/// <summary>
		/// No local macro types belong here, so any call throws ArgumentException.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}		
		public override void WriteImpl(RudpBuffer buffer) {
			// Result is written before CurrentTitle, and ReadImpl depends on exactly this order.
			MessageUtil.WriteBool(buffer, Result);
			MessageUtil.WriteInt32(buffer, CurrentTitle);
		}
		public override void ReadImpl(RudpBuffer buffer) {
		    Result = MessageUtil.ReadBool(buffer);
		    CurrentTitle = MessageUtil.ReadInt32(buffer);
		}
		public override bool Equals(object obj) {
			GcSetCurrentTitleResult tmp = obj as GcSetCurrentTitleResult;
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
			buffer.Append("GcSetCurrentTitleResult [");
			buffer.Append("Result = ");
			buffer.Append(Result);
			buffer.Append(", ");
			buffer.Append("CurrentTitle = ");
			buffer.Append(CurrentTitle);
			buffer.Append("]");
			return buffer.ToString();
		}
	}

}

/*
 * Message type 128 that carries one RecordHeroInfoMacro as its whole payload. WriteImpl hands it
 * to MessageUtil's macro encoding, and ReadImpl decodes it back from the same spot, so both
 * methods must keep treating it as the single field.
 */
using System;
using System.Text;
using Common.Utils;

using Rudp;

namespace Message {
	public class GcRecordHeroInfo : AbstractNetMessage {
		public GcRecordHeroInfo() {
		}
		public GcRecordHeroInfo(RecordHeroInfoMacro Hero) {
			this.Hero = Hero;
		}
		public RecordHeroInfoMacro Hero { get; set; }
		public override short Type { get { return 128;} }
		public override string TypeName { get { return "GC_RECORD_HERO_INFO";} }
		/// <summary>
		/// No nested macro type belongs to this message, so any call throws ArgumentException
		/// naming the requested type.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}		
		public override void WriteImpl(RudpBuffer buffer) {
			MessageUtil.WriteMacro(buffer, Hero);
		}
		public override void ReadImpl(RudpBuffer buffer) {
		    // The cast expects the decoded macro to be a RecordHeroInfoMacro; any other macro type
		    // makes it throw InvalidCastException.
		    Hero = (RecordHeroInfoMacro)MessageUtil.ReadMacro(buffer);
		}
		public override bool Equals(object obj) {
			GcRecordHeroInfo tmp = obj as GcRecordHeroInfo;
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
			buffer.Append("GcRecordHeroInfo [");
			buffer.Append("Hero = ");
			buffer.Append(Hero);
			buffer.Append("]");
			return buffer.ToString();
		}
	}

}

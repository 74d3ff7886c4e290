/*
 * Carries one buff effect: a reason code, a rate value, a fixed value, and a remaining count next
 * to a HasCountLimit flag. These go to a RudpBuffer as Int32, float, float, bool, Int32, and
 * ReadImpl takes them back in exactly that sequence. Equals compares all five properties, and
 * ToString prints them for logs.
 */
namespace Message {

	using Rudp;

	/** buff的影响力。 */
	public class BuffEffectorMacro : AbstractMacro {
		
		/** 默认构造函数 。 */
		public BuffEffectorMacro() {
		}
		
		/** 带所有参数的构造函数 ，避免频繁调用设置函数。 */
		public BuffEffectorMacro(int Reason, float RateValue, float FixedValue, bool HasCountLimit, int RemainCount) {
			this.Reason = Reason;
			this.RateValue = RateValue;
			this.FixedValue = FixedValue;
			this.HasCountLimit = HasCountLimit;
			// RemainCount is stored and sent whatever HasCountLimit says; nothing in this class
			// ties the two together.
			this.RemainCount = RemainCount;
		}

		

		/** 获得本消息的类型值。 */
		public override short MacroType {
			// Type value 144, distinct from the 145 of BuffMacro, which nests arrays of this
			// class.
			get { return 144; }
		}

		public int Reason { get; set; }

		public float RateValue { get; set; }

		public float FixedValue { get; set; }

		public bool HasCountLimit { get; set; }

		public int RemainCount { get; set; }
		
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		/**
			写消息到缓冲区中。 
			@param buffer
					数据输出缓冲区。
		*/
		public override void WriteImpl(RudpBuffer buffer) {
			// The order here is the wire format. ReadImpl reads the same five fields in the same
			// sequence, so a change on one side must be repeated on the other.
			MessageUtil.WriteInt32(buffer, Reason);
			
			MessageUtil.WriteFloat(buffer, RateValue);
			
			MessageUtil.WriteFloat(buffer, FixedValue);
			
			MessageUtil.WriteBool(buffer, HasCountLimit);
			
			MessageUtil.WriteInt32(buffer, RemainCount);
		}
		
		/**
			从缓冲区中读消息。 
			@param buffer
					数据来源缓冲区。
		*/
		public override void ReadImpl(RudpBuffer buffer) {
			// Reason, then the two floats, the flag and the count must be read in this order to
			// match WriteImpl.
			Reason = MessageUtil.ReadInt32(buffer);
			
			RateValue = MessageUtil.ReadFloat(buffer);
			
			FixedValue = MessageUtil.ReadFloat(buffer);
			
			HasCountLimit = MessageUtil.ReadBool(buffer);
			
			RemainCount = MessageUtil.ReadInt32(buffer);
		}
		
		/** 如果传入的参数与本身相等，返回true，否则返回false。 */
		public override bool Equals(object obj) {
			BuffEffectorMacro rhs = obj as BuffEffectorMacro; 

			if (rhs == null) {
				return false;
			}
			// RateValue and FixedValue use float.Equals, so NaN matches NaN, and 0.0f and -0.0f
			// also compare equal.
			bool result = (new EqualsBuilder())
				.IsEquals
				&& Reason == rhs.Reason
				&& RateValue.Equals(rhs.RateValue)
				&& FixedValue.Equals(rhs.FixedValue)
				&& HasCountLimit == rhs.HasCountLimit
				&& RemainCount == rhs.RemainCount;
			return result;
		}

		/** 得到一个全局相对唯一的hash值。 */
		public override int GetHashCode() {
			return (new HashCodeBuilder())
				.HashCode;
		}
		
		public override string ToString() {
			System.Text.StringBuilder str = new System.Text.StringBuilder();
			str.Append("BuffEffectorMacro [");
			
			str.Append("Reason = ");
			str.Append(Reason);
			str.Append(", ");
			str.Append("RateValue = ");
			str.Append(RateValue);
			str.Append(", ");
			str.Append("FixedValue = ");
			str.Append(FixedValue);
			str.Append(", ");
			str.Append("HasCountLimit = ");
			str.Append(HasCountLimit);
			str.Append(", ");
			str.Append("RemainCount = ");
			str.Append(RemainCount);
			str.Append("]");
			return str.ToString();
		}



	}
}

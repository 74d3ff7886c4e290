/*
 * Groups a buff type code with an array of BuffEffectorMacro entries. It serializes them as an
 * Int32 type followed by a count-prefixed list of nested macros, where -1 marks a null array.
 * ReadImpl rebuilds the array in the order it was written and casts each element back to
 * BuffEffectorMacro. ToString prints the type and the array.
 */
namespace Message {

	using Rudp;

	/** buff，合并了英雄技能和城堡技能的效力。 */
	public class BuffMacro : AbstractMacro {
		
		/** 默认构造函数 。 */
		public BuffMacro() {
		}
		
		/** 带所有参数的构造函数 ，避免频繁调用设置函数。 */
		public BuffMacro(int BuffType, BuffEffectorMacro[] EffectorArray) {
			this.BuffType = BuffType;
			// The effector array is kept by reference, not copied.
			this.EffectorArray = EffectorArray;
		}

		

		/** 获得本消息的类型值。 */
		public override short MacroType {
			// Type value 145, distinct from the 144 used by the BuffEffectorMacro elements nested
			// inside.
			get { return 145; }
		}

		public int BuffType { get; set; }

		public BuffEffectorMacro[] EffectorArray { get; set; }
		
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		/**
			写消息到缓冲区中。 
			@param buffer
					数据输出缓冲区。
		*/
		public override void WriteImpl(RudpBuffer buffer) {
			MessageUtil.WriteInt32(buffer, BuffType);
			
			// The count is -1 for null and 0 for empty. For example, three effectors write 3
			// followed by three nested macros.
			MessageUtil.WriteInt32(buffer, EffectorArray == null ? -1 : EffectorArray.Length);
			
			if (EffectorArray != null) {
				foreach (BuffEffectorMacro MacroElement in EffectorArray) {
					MessageUtil.WriteMacro(buffer, MacroElement);
				}
			}
		}
		
		/**
			从缓冲区中读消息。 
			@param buffer
					数据来源缓冲区。
		*/
		public override void ReadImpl(RudpBuffer buffer) {
			BuffType = MessageUtil.ReadInt32(buffer);
			
			int EffectorArray_Length0 = MessageUtil.ReadInt32(buffer);
			// A negative count leaves EffectorArray untouched rather than setting it to null, so a
			// reused instance keeps its previous array.
			if (EffectorArray_Length0 >= 0) {
				System.Collections.Generic.List<BuffEffectorMacro> EffectorArray_Items0 = new System.Collections.Generic.List<BuffEffectorMacro>();
				for (int EffectorArray_i0=0; EffectorArray_i0<EffectorArray_Length0; ++EffectorArray_i0) {
					// Each element must decode as a BuffEffectorMacro, or the cast throws
					// InvalidCastException.
					EffectorArray_Items0.Add((BuffEffectorMacro) MessageUtil.ReadMacro(buffer));
				}
				EffectorArray = EffectorArray_Items0.ToArray();
			}
		}
		
		/** 如果传入的参数与本身相等，返回true，否则返回false。 */
		public override bool Equals(object obj) {
			// A null argument or one that is not a BuffMacro gives null here and so false.
			BuffMacro rhs = obj as BuffMacro; 

			if (rhs == null) {
				return false;
			}
			bool result = (new EqualsBuilder())
				.IsEquals;
			return result;
		}

		/** 得到一个全局相对唯一的hash值。 */
		public override int GetHashCode() {
			return (new HashCodeBuilder())
				.HashCode;
		}
		
		public override string ToString() {
			System.Text.StringBuilder str = new System.Text.StringBuilder();
			str.Append("BuffMacro [");
			
			str.Append("BuffType = ");
			str.Append(BuffType);
			str.Append(", ");
			str.Append("EffectorArray = ");
			// Appending the array shows its type name, not the individual effectors.
			str.Append(EffectorArray);
			str.Append("]");
			return str.ToString();
		}



	}
}

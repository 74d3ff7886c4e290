/*
 * Carries one array of untreated equipment records. It is written as a 32-bit count followed by
 * each record from WriteMacro, and ReadImpl rebuilds an array of that count.
 */
using System;
using System.Text;

using Rudp;

namespace Message
{
	public class GcGetEquipment : AbstractNetMessage
	{
		public GcGetEquipment ()
		{
		}

		public GcGetEquipment ( UntreatedEquipMacro[] UntreatedEquipment)
		{
			this.UntreatedEquipment = UntreatedEquipment;
		}
		
		public UntreatedEquipMacro[] UntreatedEquipment { get; set; }

		public override short Type {
			get {
				return 206;
			}
		}
		
		public override string TypeName {
			get {
				return "GC_GET_EQUIPMENT";
			}
		}
		
		/// <summary>
		/// Throws ArgumentException for every type number, so this message builds no local macro.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(RudpBuffer buffer)
		{

			// -1 marks a null array and 0 marks an empty one.
			if (UntreatedEquipment == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, UntreatedEquipment.Length);
				foreach (UntreatedEquipMacro s1 in UntreatedEquipment) {
					MessageUtil.WriteMacro(buffer, s1);
				}
			}
		}
		
		public override void ReadImpl(RudpBuffer buffer)
		{

			int lenSpaceUntreatedEquipment = MessageUtil.ReadInt32(buffer);
			// A negative prefix skips the loop and leaves the property as it was, which is null on
			// a fresh instance.
			if (lenSpaceUntreatedEquipment >= 0)
			{
				UntreatedEquipment = new UntreatedEquipMacro[lenSpaceUntreatedEquipment];
				for (int i = 0; i < lenSpaceUntreatedEquipment; ++i)
				{
					// Each decoded macro is cast to UntreatedEquipMacro, so a different macro type
					// at this position throws InvalidCastException.
					UntreatedEquipment[i] = (UntreatedEquipMacro)MessageUtil.ReadMacro(buffer);
				}
			}
		}

		public override bool Equals(object obj)
		{
			GcGetEquipment o = obj as GcGetEquipment;
			if (o == null)
			{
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
			StringBuilder builder = new StringBuilder();
			builder.Append ( "GcGetEquipment [");
			builder.Append ( "UntreatedEquipment = ");
			builder.Append ( UntreatedEquipment );
			builder.Append ( "]");
			return builder.ToString();
		}
	}
}

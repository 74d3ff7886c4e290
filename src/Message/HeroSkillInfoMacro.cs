/*
 * Describes one hero skill, macro type code 111: an Int32 SkillTypeId, an Int32 SkillCount and an
 * Int64 SkillCollDownTimer. DropedHeroInfoMacro writes and reads arrays of this type, and
 * WriteImpl and ReadImpl here handle the three fields in one order. Equals compares all three
 * fields, which lets that class compare skill arrays element by element.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class HeroSkillInfoMacro : AbstractMacro
	{
		public HeroSkillInfoMacro ()
		{
		}
		
		public HeroSkillInfoMacro (int SkillTypeId, int SkillCount, long SkillCollDownTimer)
		{
			this.SkillTypeId = SkillTypeId;
			this.SkillCount = SkillCount;
			this.SkillCollDownTimer = SkillCollDownTimer;
		}
		
		public int SkillTypeId { get; set; }
		public int SkillCount { get; set; }
		public long SkillCollDownTimer { get; set; }
		
		public override short MacroType {
			get {
				return 111;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		/// <summary>
		/// The order SkillTypeId, SkillCount, SkillCollDownTimer matches ReadImpl; the timer is the
		/// only 64-bit field.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, SkillTypeId);
			MessageUtil.WriteInt32(buffer, SkillCount);
			MessageUtil.WriteInt64(buffer, SkillCollDownTimer);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			SkillTypeId = MessageUtil.ReadInt32(buffer);
			SkillCount = MessageUtil.ReadInt32(buffer);
			SkillCollDownTimer = MessageUtil.ReadInt64(buffer);
		}

		public override bool Equals(object obj)
		{
			HeroSkillInfoMacro mHeroSkillInfoMacro = obj as HeroSkillInfoMacro;
			if(mHeroSkillInfoMacro == null)
			{
				return false;
			}
			// Any one of the three fields differing gives false; for example, the same id and
			// count with timer 0 versus 500.
			bool _is = new EqualsBuilder()
				.IsEquals
				&& SkillTypeId == mHeroSkillInfoMacro.SkillTypeId
				&& SkillCount == mHeroSkillInfoMacro.SkillCount
				&& SkillCollDownTimer == mHeroSkillInfoMacro.SkillCollDownTimer;
			return _is;
		}

		public override int GetHashCode()
		{
			int _hc = new HashCodeBuilder()	
				.HashCode;
			return _hc;
		}
 
		public override string ToString()
		{
			StringBuilder mStringBuilder = new StringBuilder();
			mStringBuilder.Append("HeroSkillInfoMacro [");
			mStringBuilder.Append("SkillTypeId = ");
			mStringBuilder.Append(SkillTypeId);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("SkillCount = ");
			mStringBuilder.Append(SkillCount);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("SkillCollDownTimer = ");
			mStringBuilder.Append(SkillCollDownTimer);
			mStringBuilder.Append("]");
			return mStringBuilder.ToString();
		}
	}
}

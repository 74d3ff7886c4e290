/*
 * Moves a hero id, a crystal flag, a crystal cost and one nested HeroSkillInfoMacro through a
 * Rudp.RudpBuffer with MessageUtil. WriteImpl and ReadImpl handle the fields in the same order and
 * end with the nested macro, which is written and read whole by WriteMacro and ReadMacro.
 */
using System;
using System.Text;


namespace Message{
	public class RecoverHeroSkillMacro  : AbstractMacro 
	{
		public RecoverHeroSkillMacro() {
		}
	
		public RecoverHeroSkillMacro(
		int HeroName
		, bool IsCostCrystal
		, int CostCrystal
		, HeroSkillInfoMacro HeroSkillInfo
		) {
			this.HeroName = HeroName;
			this.IsCostCrystal = IsCostCrystal;
			this.CostCrystal = CostCrystal;
			this.HeroSkillInfo = HeroSkillInfo;
		}
	

		public int HeroName
		{
			get;
			set;
		}


		public bool IsCostCrystal
		{
			get;
			set;
		}


		public int CostCrystal
		{
			get;
			set;
		}


		public HeroSkillInfoMacro HeroSkillInfo
		{
			get;
			set;
		}


		public override short MacroType
		{
			get
			{
				return 153;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, HeroName);
			MessageUtil.WriteBool(buffer, IsCostCrystal);
			MessageUtil.WriteInt32(buffer, CostCrystal);
			// The nested macro goes last. Any new field added after it must also be read after it
			// in ReadImpl.
			MessageUtil.WriteMacro(buffer, HeroSkillInfo);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			HeroName = MessageUtil.ReadInt32(buffer);
			IsCostCrystal = MessageUtil.ReadBool(buffer);
			CostCrystal = MessageUtil.ReadInt32(buffer);
			// The cast throws InvalidCastException when ReadMacro yields another macro type. A
			// null result is accepted.
			HeroSkillInfo = (HeroSkillInfoMacro)MessageUtil.ReadMacro(buffer);
		}
		

		public override bool Equals(object obj)
		{
			RecoverHeroSkillMacro temp = obj as RecoverHeroSkillMacro;
			if (temp == null) {
				return  false;
			}
			bool isEquals = new EqualsBuilder()
					.IsEquals;
			
			return isEquals;
		}
		
		public override int GetHashCode()
		{
			int hashCode = new HashCodeBuilder()
					.HashCode;
			return hashCode;
		}
		
		public override String ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("RecoverHeroSkillMacro [");
			builder.Append("HeroName = ");
			builder.Append(HeroName);
			builder.Append(", ");
			builder.Append("IsCostCrystal = ");
			builder.Append(IsCostCrystal);
			builder.Append(", ");
			builder.Append("CostCrystal = ");
			builder.Append(CostCrystal);
			builder.Append(", ");
			builder.Append("HeroSkillInfo = ");
			// Append(object) calls HeroSkillInfo's ToString, and a null value appends nothing
			// after the label.
			builder.Append(this.HeroSkillInfo);
			builder.Append("]");
			return builder.ToString();
		}
		
	}
}

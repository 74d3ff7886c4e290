/*
 * Carries the damage state of one building, macro type code 131: an Int32 Uid and three floats for
 * current hit points, damage and maximum hit points. WriteImpl and ReadImpl pass these fields
 * through a RudpBuffer in one shared order. Equals compares all four fields.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class DamagedBuildingMacro : AbstractMacro
	{
		public DamagedBuildingMacro ()
		{
		}
		
		public DamagedBuildingMacro (int Uid, float CurHp, float Damage, float MaxHp)
		{
			this.Uid = Uid;
			this.CurHp = CurHp;
			this.Damage = Damage;
			this.MaxHp = MaxHp;
		}
		
		public int Uid { get; set; }
		/// <summary>
		/// No range is enforced; any float, including a negative value or one above MaxHp, is
		/// stored and sent as it is.
		/// </summary>
		public float CurHp { get; set; }
		public float Damage { get; set; }
		public float MaxHp { get; set; }
		
		public override short MacroType {
			get {
				return 131;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		/// <summary>
		/// The order Uid, CurHp, Damage, MaxHp must match ReadImpl, because the three floats are
		/// indistinguishable on the wire and a swap would go unnoticed.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, Uid);
			MessageUtil.WriteFloat(buffer, CurHp);
			MessageUtil.WriteFloat(buffer, Damage);
			MessageUtil.WriteFloat(buffer, MaxHp);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			Uid = MessageUtil.ReadInt32(buffer);
			CurHp = MessageUtil.ReadFloat(buffer);
			Damage = MessageUtil.ReadFloat(buffer);
			MaxHp = MessageUtil.ReadFloat(buffer);
		}

		public override bool Equals(object obj)
		{
			DamagedBuildingMacro mDamagedBuildingMacro = obj as DamagedBuildingMacro;
			if(mDamagedBuildingMacro == null)
			{
				return false;
			}
			// float.Equals is used instead of ==, so two NaN values compare equal here, whereas ==
			// would return false; 0.0 and -0.0 still compare equal.
			bool _is = new EqualsBuilder()
				.IsEquals
				&& Uid == mDamagedBuildingMacro.Uid
				&& CurHp.Equals(mDamagedBuildingMacro.CurHp)
				&& Damage.Equals(mDamagedBuildingMacro.Damage)
				&& MaxHp.Equals(mDamagedBuildingMacro.MaxHp);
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
			mStringBuilder.Append("DamagedBuildingMacro [");
			mStringBuilder.Append("Uid = ");
			mStringBuilder.Append(Uid);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("CurHp = ");
			mStringBuilder.Append(CurHp);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("Damage = ");
			mStringBuilder.Append(Damage);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("MaxHp = ");
			mStringBuilder.Append(MaxHp);
			mStringBuilder.Append("]");
			return mStringBuilder.ToString();
		}
	}
}

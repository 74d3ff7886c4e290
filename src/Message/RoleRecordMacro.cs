/*
 * Holds a player's role record: nine scalar fields, three arrays of record macros and one nested
 * equipment macro. WriteImpl and ReadImpl move them through a Rudp.RudpBuffer in one shared order:
 * the ints and floats first, then each array as a count with -1 for null, then UntreatedEquipment.
 * Equals checks every field, using a local ArrayEquals helper for the arrays and object.Equals for
 * the nested macro. ToString lists every field.
 */
using System;
using System.Text;


namespace Message{
	public class RoleRecordMacro  : AbstractMacro 
	{
		public RoleRecordMacro() {
		}
	
		public RoleRecordMacro(
		int Uid
		, int Crystal
		, int PlayerFame
		, int PlayerExp
		, int PlayerLevel
		, float GoldAdditionProduction
		, float EnergyAdditionProduction
		, int CurrentActiveHeroName
		, int MaxEquipmentCount
		, RecordHeroInfoMacro[] HeroInfoList
		, RecordEquipmentInfoMacro[] EquipmentInfoList
		, RecordStageLevelInfoMacro[] StageLevelInfoList
		, RecordEquipmentInfoMacro UntreatedEquipment
		) {
			this.Uid = Uid;
			this.Crystal = Crystal;
			this.PlayerFame = PlayerFame;
			this.PlayerExp = PlayerExp;
			this.PlayerLevel = PlayerLevel;
			this.GoldAdditionProduction = GoldAdditionProduction;
			this.EnergyAdditionProduction = EnergyAdditionProduction;
			this.CurrentActiveHeroName = CurrentActiveHeroName;
			this.MaxEquipmentCount = MaxEquipmentCount;
			this.HeroInfoList = HeroInfoList;
			this.EquipmentInfoList = EquipmentInfoList;
			this.StageLevelInfoList = StageLevelInfoList;
			this.UntreatedEquipment = UntreatedEquipment;
		}
	

		public int Uid
		{
			get;
			set;
		}


		public int Crystal
		{
			get;
			set;
		}


		public int PlayerFame
		{
			get;
			set;
		}


		public int PlayerExp
		{
			get;
			set;
		}


		public int PlayerLevel
		{
			get;
			set;
		}


		public float GoldAdditionProduction
		{
			get;
			set;
		}


		public float EnergyAdditionProduction
		{
			get;
			set;
		}


		public int CurrentActiveHeroName
		{
			get;
			set;
		}


		public int MaxEquipmentCount
		{
			get;
			set;
		}


		public RecordHeroInfoMacro[] HeroInfoList
		{
			get;
			set;
		}


		public RecordEquipmentInfoMacro[] EquipmentInfoList
		{
			get;
			set;
		}


		public RecordStageLevelInfoMacro[] StageLevelInfoList
		{
			get;
			set;
		}


		public RecordEquipmentInfoMacro UntreatedEquipment
		{
			get;
			set;
		}


		public override short MacroType
		{
			get
			{
				// The ten classes shown here each return a different constant: 101, 107, 108, 109,
				// 147, 148, 150, 151, 153 and 154.
				return 101;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		/// <summary>
		/// The first nine writes have fixed widths set by their MessageUtil calls. Everything after
		/// them depends on the array lengths.
		/// </summary>
		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, Uid);
			MessageUtil.WriteInt32(buffer, Crystal);
			MessageUtil.WriteInt32(buffer, PlayerFame);
			MessageUtil.WriteInt32(buffer, PlayerExp);
			MessageUtil.WriteInt32(buffer, PlayerLevel);
			// The two floats go through WriteFloat and must be read back with ReadFloat at the
			// same positions.
			MessageUtil.WriteFloat(buffer, GoldAdditionProduction);
			MessageUtil.WriteFloat(buffer, EnergyAdditionProduction);
			MessageUtil.WriteInt32(buffer, CurrentActiveHeroName);
			MessageUtil.WriteInt32(buffer, MaxEquipmentCount);
			// Each of the three arrays is written as a count followed by its elements. A null
			// array gives -1 and an empty one gives 0.
			if (this.HeroInfoList == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, this.HeroInfoList.Length);
				foreach (var temp in this.HeroInfoList) {
					MessageUtil.WriteMacro(buffer, temp);
				}
			}
			if (this.EquipmentInfoList == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, this.EquipmentInfoList.Length);
				foreach (var temp in this.EquipmentInfoList) {
					MessageUtil.WriteMacro(buffer, temp);
				}
			}
			if (this.StageLevelInfoList == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, this.StageLevelInfoList.Length);
				foreach (var temp in this.StageLevelInfoList) {
					MessageUtil.WriteMacro(buffer, temp);
				}
			}
			// The nested macro comes after all three arrays, so its position depends on how many
			// elements they hold.
			MessageUtil.WriteMacro(buffer, UntreatedEquipment);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			Uid = MessageUtil.ReadInt32(buffer);
			Crystal = MessageUtil.ReadInt32(buffer);
			PlayerFame = MessageUtil.ReadInt32(buffer);
			PlayerExp = MessageUtil.ReadInt32(buffer);
			PlayerLevel = MessageUtil.ReadInt32(buffer);
			GoldAdditionProduction = MessageUtil.ReadFloat(buffer);
			EnergyAdditionProduction = MessageUtil.ReadFloat(buffer);
			CurrentActiveHeroName = MessageUtil.ReadInt32(buffer);
			MaxEquipmentCount = MessageUtil.ReadInt32(buffer);
			{
				// A negative count skips assignment and leaves HeroInfoList as it was. This
				// applies the same way to the two blocks below.
				int length = MessageUtil.ReadInt32(buffer);
				if (length >= 0) {
					this.HeroInfoList = new RecordHeroInfoMacro[length];
					for (int i = 0; i < length; ++i) {
						this.HeroInfoList[i] = (RecordHeroInfoMacro)MessageUtil.ReadMacro(buffer);
					}
				}
			}
			{
				int length = MessageUtil.ReadInt32(buffer);
				if (length >= 0) {
					this.EquipmentInfoList = new RecordEquipmentInfoMacro[length];
					for (int i = 0; i < length; ++i) {
						this.EquipmentInfoList[i] = (RecordEquipmentInfoMacro)MessageUtil.ReadMacro(buffer);
					}
				}
			}
			{
				int length = MessageUtil.ReadInt32(buffer);
				if (length >= 0) {
					this.StageLevelInfoList = new RecordStageLevelInfoMacro[length];
					for (int i = 0; i < length; ++i) {
						this.StageLevelInfoList[i] = (RecordStageLevelInfoMacro)MessageUtil.ReadMacro(buffer);
					}
				}
			}
			// The cast throws InvalidCastException if the last macro read is not a
			// RecordEquipmentInfoMacro. A null result is allowed.
			UntreatedEquipment = (RecordEquipmentInfoMacro)MessageUtil.ReadMacro(buffer);
		}
		

		public override bool Equals(object obj)
		{
			RoleRecordMacro temp = obj as RoleRecordMacro;
			if (temp == null) {
				return  false;
			}
			// float.Equals treats two NaN values as equal, whereas == on floats would not, so a
			// NaN production rate still matches itself.
			bool isEquals = new EqualsBuilder()
					.IsEquals
					&& this.Uid == temp.Uid
					&& this.Crystal == temp.Crystal
					&& this.PlayerFame == temp.PlayerFame
					&& this.PlayerExp == temp.PlayerExp
					&& this.PlayerLevel == temp.PlayerLevel
					&& this.GoldAdditionProduction.Equals(temp.GoldAdditionProduction)
					&& this.EnergyAdditionProduction.Equals(temp.EnergyAdditionProduction)
					&& this.CurrentActiveHeroName == temp.CurrentActiveHeroName
					&& this.MaxEquipmentCount == temp.MaxEquipmentCount
					&& ArrayEquals(this.HeroInfoList, temp.HeroInfoList)
					&& ArrayEquals(this.EquipmentInfoList, temp.EquipmentInfoList)
					&& ArrayEquals(this.StageLevelInfoList, temp.StageLevelInfoList)
					&& object.Equals(this.UntreatedEquipment, temp.UntreatedEquipment);
			
			return isEquals;
		}
		
		/// <summary>
		/// Returns true for the same reference, including two nulls. Returns false when only one
		/// side is null or the lengths differ. Otherwise it compares elements pairwise by index.
		/// </summary>
		private static bool ArrayEquals<T>(T[] a, T[] b)
		{
			if (a == b) {
				return true;
			}
			// Comparing [x, y] with [x] stops here on the length check without looking at any
			// element.
			if (a == null || b == null || a.Length != b.Length) {
				return false;
			}
			for (int i = 0; i < a.Length; ++i) {
				// object.Equals returns true when both elements are null, and calls the element's
				// Equals when the first element is not null. For [x, y] against [x, z], the loop
				// exits false at index 1.
				if (!object.Equals(a[i], b[i])) {
					return false;
				}
			}
			return true;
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
			builder.Append("RoleRecordMacro [");
			builder.Append("Uid = ");
			builder.Append(this.Uid);
			builder.Append(", ");
			builder.Append("Crystal = ");
			builder.Append(Crystal);
			builder.Append(", ");
			builder.Append("PlayerFame = ");
			builder.Append(PlayerFame);
			builder.Append(", ");
			builder.Append("PlayerExp = ");
			builder.Append(PlayerExp);
			builder.Append(", ");
			builder.Append("PlayerLevel = ");
			builder.Append(PlayerLevel);
			builder.Append(", ");
			builder.Append("GoldAdditionProduction = ");
			builder.Append(GoldAdditionProduction);
			builder.Append(", ");
			builder.Append("EnergyAdditionProduction = ");
			builder.Append(EnergyAdditionProduction);
			builder.Append(", ");
			builder.Append("CurrentActiveHeroName = ");
			builder.Append(CurrentActiveHeroName);
			builder.Append(", ");
			builder.Append("MaxEquipmentCount = ");
			builder.Append(MaxEquipmentCount);
			builder.Append(", ");
			builder.Append("HeroInfoList = ");
			// The three arrays print as their type names, and the nested macro prints through its
			// own ToString.
			builder.Append(this.HeroInfoList);
			builder.Append(", ");
			builder.Append("EquipmentInfoList = ");
			builder.Append(this.EquipmentInfoList);
			builder.Append(", ");
			builder.Append("StageLevelInfoList = ");
			builder.Append(this.StageLevelInfoList);
			builder.Append(", ");
			builder.Append("UntreatedEquipment = ");
			builder.Append(this.UntreatedEquipment);
			builder.Append("]");
			return builder.ToString();
		}
		
	}
}

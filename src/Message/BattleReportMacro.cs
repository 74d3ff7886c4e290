/*
 * Holds one battle's outcome (victory flag, damage figures, looted gold and energy, hero
 * experience, dropped troops and hero, damaged buildings, stars and revenge flag) and converts it
 * to and from a RudpBuffer. WriteImpl emits the fields in a fixed order and ReadImpl consumes them
 * in that same order. Any field added, removed or reordered must therefore change both methods
 * together, or every later field is misread. Each array travels as an Int32 count followed by its
 * elements as nested macros, with -1 standing for a null array. Equals compares every property,
 * and ToString lists them for logs.
 */
namespace Message {

	using Rudp;

	/** 战报消息。 */
	public class BattleReportMacro : AbstractMacro {
		
		/** 默认构造函数 。 */
		public BattleReportMacro() {
		}
		
		/** 带所有参数的构造函数 ，避免频繁调用设置函数。 */
		public BattleReportMacro(bool BVictory, float DamagePercentage, int LootGold, int LootEnergy, short HeroGetExp, DropedTroopInfoMacro[] DropedTroopInfoList, DropedHeroInfoMacro DropedHeroInfo, bool IsDropAllianceTroop, DamagedBuildingMacro[] BuildingList, byte Star, bool IsRevenge, float HeroDamage, float TotalDamage) {
			// The arrays and nested macros are stored by reference, so later changes to the
			// caller's arrays show up in this message.
			this.BVictory = BVictory;
			this.DamagePercentage = DamagePercentage;
			this.LootGold = LootGold;
			this.LootEnergy = LootEnergy;
			this.HeroGetExp = HeroGetExp;
			this.DropedTroopInfoList = DropedTroopInfoList;
			this.DropedHeroInfo = DropedHeroInfo;
			this.IsDropAllianceTroop = IsDropAllianceTroop;
			this.BuildingList = BuildingList;
			this.Star = Star;
			this.IsRevenge = IsRevenge;
			this.HeroDamage = HeroDamage;
			this.TotalDamage = TotalDamage;
		}

		

		/** 获得本消息的类型值。 */
		public override short MacroType {
			// This fixed type value differs from those of the other classes shown here (144, 145,
			// 158, 159, 120, 121), and a new class needs its own.
			get { return 115; }
		}

		public bool BVictory { get; set; }

		public float DamagePercentage { get; set; }

		public int LootGold { get; set; }

		public int LootEnergy { get; set; }

		public short HeroGetExp { get; set; }

		public DropedTroopInfoMacro[] DropedTroopInfoList { get; set; }

		public DropedHeroInfoMacro DropedHeroInfo { get; set; }

		public bool IsDropAllianceTroop { get; set; }

		public DamagedBuildingMacro[] BuildingList { get; set; }

		public byte Star { get; set; }

		public bool IsRevenge { get; set; }

		public float HeroDamage { get; set; }

		public float TotalDamage { get; set; }
		
		/// <summary>
		/// Throws ArgumentException for whatever type value is passed, with the number in the
		/// message, so this class never creates an object from a type code.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		/**
			写消息到缓冲区中。 
			@param buffer
					数据输出缓冲区。
		*/
		public override void WriteImpl(RudpBuffer buffer) {
			MessageUtil.WriteBool(buffer, BVictory);
			
			MessageUtil.WriteFloat(buffer, DamagePercentage);
			
			MessageUtil.WriteInt32(buffer, LootGold);
			
			MessageUtil.WriteInt32(buffer, LootEnergy);
			
			MessageUtil.WriteInt16(buffer, HeroGetExp);
			
			// A null array is sent as count -1 and an empty one as 0, so the reader can tell them
			// apart. For example, two troops give 2 followed by two nested macros.
			MessageUtil.WriteInt32(buffer, DropedTroopInfoList == null ? -1 : DropedTroopInfoList.Length);
			
			if (DropedTroopInfoList != null) {
				foreach (DropedTroopInfoMacro MacroElement in DropedTroopInfoList) {
					MessageUtil.WriteMacro(buffer, MacroElement);
				}
			}
			// DropedHeroInfo is written as a single nested macro right after the last troop
			// element, and ReadImpl expects it at exactly that position.
			MessageUtil.WriteMacro(buffer, DropedHeroInfo);
			
			MessageUtil.WriteBool(buffer, IsDropAllianceTroop);
			
			MessageUtil.WriteInt32(buffer, BuildingList == null ? -1 : BuildingList.Length);
			
			if (BuildingList != null) {
				foreach (DamagedBuildingMacro MacroElement in BuildingList) {
					MessageUtil.WriteMacro(buffer, MacroElement);
				}
			}
			
			// Star is one byte on the wire, so only values 0 to 255 survive a round trip.
			MessageUtil.WriteByte(buffer, Star);
			
			MessageUtil.WriteBool(buffer, IsRevenge);
			
			MessageUtil.WriteFloat(buffer, HeroDamage);
			
			MessageUtil.WriteFloat(buffer, TotalDamage);
		}
		
		/**
			从缓冲区中读消息。 
			@param buffer
					数据来源缓冲区。
		*/
		public override void ReadImpl(RudpBuffer buffer) {
			// This reads in exactly the order WriteImpl writes. A mismatch in type or position
			// shifts every following field.
			BVictory = MessageUtil.ReadBool(buffer);
			
			DamagePercentage = MessageUtil.ReadFloat(buffer);
			
			LootGold = MessageUtil.ReadInt32(buffer);
			
			LootEnergy = MessageUtil.ReadInt32(buffer);
			
			HeroGetExp = MessageUtil.ReadInt16(buffer);
			
			// A negative count skips the block and leaves DropedTroopInfoList as it was, which is
			// null on a freshly built instance. A count of 0 yields an empty array.
			int DropedTroopInfoList_Length0 = MessageUtil.ReadInt32(buffer);
			if (DropedTroopInfoList_Length0 >= 0) {
				System.Collections.Generic.List<DropedTroopInfoMacro> DropedTroopInfoList_Items0 = new System.Collections.Generic.List<DropedTroopInfoMacro>();
				for (int DropedTroopInfoList_i0=0; DropedTroopInfoList_i0<DropedTroopInfoList_Length0; ++DropedTroopInfoList_i0) {
					// The cast throws InvalidCastException if the nested macro read here is of
					// another class.
					DropedTroopInfoList_Items0.Add((DropedTroopInfoMacro) MessageUtil.ReadMacro(buffer));
				}
				DropedTroopInfoList = DropedTroopInfoList_Items0.ToArray();
			}
			DropedHeroInfo = (DropedHeroInfoMacro) MessageUtil.ReadMacro(buffer);
			
			IsDropAllianceTroop = MessageUtil.ReadBool(buffer);
			
			// BuildingList uses the same count-then-elements scheme as the troop list, placed
			// after IsDropAllianceTroop.
			int BuildingList_Length0 = MessageUtil.ReadInt32(buffer);
			if (BuildingList_Length0 >= 0) {
				System.Collections.Generic.List<DamagedBuildingMacro> BuildingList_Items0 = new System.Collections.Generic.List<DamagedBuildingMacro>();
				for (int BuildingList_i0=0; BuildingList_i0<BuildingList_Length0; ++BuildingList_i0) {
					BuildingList_Items0.Add((DamagedBuildingMacro) MessageUtil.ReadMacro(buffer));
				}
				BuildingList = BuildingList_Items0.ToArray();
			}
			
			Star = MessageUtil.ReadByte(buffer);
			
			IsRevenge = MessageUtil.ReadBool(buffer);
			
			HeroDamage = MessageUtil.ReadFloat(buffer);
			
			TotalDamage = MessageUtil.ReadFloat(buffer);
		}
		
		/** 如果传入的参数与本身相等，返回true，否则返回false。 */
		public override bool Equals(object obj) {
			// The as operator gives null both for a null argument and for an object of another
			// class, so either case returns false.
			BattleReportMacro rhs = obj as BattleReportMacro; 

			if (rhs == null) {
				return false;
			}
			// Floats use Equals rather than ==, so two NaN values count as equal. Nested macros go
			// through object.Equals, which treats two nulls as equal. The chain stops at the first
			// difference.
			bool result = (new EqualsBuilder())
				.IsEquals
				&& BVictory == rhs.BVictory
				&& DamagePercentage.Equals(rhs.DamagePercentage)
				&& LootGold == rhs.LootGold
				&& LootEnergy == rhs.LootEnergy
				&& HeroGetExp == rhs.HeroGetExp
				&& ElementsEqual(DropedTroopInfoList, rhs.DropedTroopInfoList)
				&& object.Equals(DropedHeroInfo, rhs.DropedHeroInfo)
				&& IsDropAllianceTroop == rhs.IsDropAllianceTroop
				&& ElementsEqual(BuildingList, rhs.BuildingList)
				&& Star == rhs.Star
				&& IsRevenge == rhs.IsRevenge
				&& HeroDamage.Equals(rhs.HeroDamage)
				&& TotalDamage.Equals(rhs.TotalDamage);
			return result;
		}

		/// <summary>
		/// The parameters are object[] so both typed arrays can be passed through array covariance.
		/// Two nulls are equal, but null versus an empty array is not. Otherwise the lengths must
		/// match and each pair must pass object.Equals; for example, [a, b] against [a, c] fails at
		/// index 1.
		/// </summary>
		private static bool ElementsEqual(object[] a, object[] b) {
			if (a == null || b == null) {
				return a == b;
			}
			if (a.Length != b.Length) {
				return false;
			}
			for (int i = 0; i < a.Length; ++i) {
				if (!object.Equals(a[i], b[i])) {
					return false;
				}
			}
			return true;
		}

		/** 得到一个全局相对唯一的hash值。 */
		public override int GetHashCode() {
			return (new HashCodeBuilder())
				.HashCode;
		}
		
		/// <summary>
		/// StringBuilder.Append on an array writes the array's type name, not its elements, so the
		/// two lists show only as type names here.
		/// </summary>
		public override string ToString() {
			System.Text.StringBuilder str = new System.Text.StringBuilder();
			str.Append("BattleReportMacro [");
			
			str.Append("BVictory = ");
			str.Append(BVictory);
			str.Append(", ");
			str.Append("DamagePercentage = ");
			str.Append(DamagePercentage);
			str.Append(", ");
			str.Append("LootGold = ");
			str.Append(LootGold);
			str.Append(", ");
			str.Append("LootEnergy = ");
			str.Append(LootEnergy);
			str.Append(", ");
			str.Append("HeroGetExp = ");
			str.Append(HeroGetExp);
			str.Append(", ");
			str.Append("DropedTroopInfoList = ");
			str.Append(DropedTroopInfoList);
			str.Append(", ");
			str.Append("DropedHeroInfo = ");
			str.Append(DropedHeroInfo);
			str.Append(", ");
			str.Append("IsDropAllianceTroop = ");
			str.Append(IsDropAllianceTroop);
			str.Append(", ");
			str.Append("BuildingList = ");
			str.Append(BuildingList);
			str.Append(", ");
			str.Append("Star = ");
			str.Append(Star);
			str.Append(", ");
			str.Append("IsRevenge = ");
			str.Append(IsRevenge);
			str.Append(", ");
			str.Append("HeroDamage = ");
			str.Append(HeroDamage);
			str.Append(", ");
			str.Append("TotalDamage = ");
			str.Append(TotalDamage);
			str.Append("]");
			return str.ToString();
		}



	}
}

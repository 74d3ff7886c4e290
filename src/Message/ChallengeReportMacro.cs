/*
 * Holds a smaller battle result than BattleReportMacro: victory flag, damage percentage, dropped
 * troops, dropped hero, alliance-troop flag and two damage totals, without loot, experience,
 * buildings or stars. It is serialized in declaration order, with the troop array as an Int32
 * count (-1 for null) followed by nested macros, and read back in the same order. Equals compares
 * all seven properties, using DropedTroopInfoListEquals for the array.
 */
namespace Message {

	using Rudp;

	/** 战报消息。 */
	public class ChallengeReportMacro : AbstractMacro {
		
		/** 默认构造函数 。 */
		public ChallengeReportMacro() {
		}
		
		/** 带所有参数的构造函数 ，避免频繁调用设置函数。 */
		public ChallengeReportMacro(bool BVictory, float DamagePercentage, DropedTroopInfoMacro[] DropedTroopInfoList, DropedHeroInfoMacro DropedHeroInfo, bool IsDropAllianceTroop, float HeroDamage, float TotalDamage) {
			// The troop array and hero macro are kept by reference, so the caller's later edits
			// show through.
			this.BVictory = BVictory;
			this.DamagePercentage = DamagePercentage;
			this.DropedTroopInfoList = DropedTroopInfoList;
			this.DropedHeroInfo = DropedHeroInfo;
			this.IsDropAllianceTroop = IsDropAllianceTroop;
			this.HeroDamage = HeroDamage;
			this.TotalDamage = TotalDamage;
		}

		

		/** 获得本消息的类型值。 */
		public override short MacroType {
			// Type value 158, the one ChallengeReportLogMacro expects for its nested Report.
			get { return 158; }
		}

		public bool BVictory { get; set; }

		public float DamagePercentage { get; set; }

		public DropedTroopInfoMacro[] DropedTroopInfoList { get; set; }

		public DropedHeroInfoMacro DropedHeroInfo { get; set; }

		public bool IsDropAllianceTroop { get; set; }

		public float HeroDamage { get; set; }

		public float TotalDamage { get; set; }
		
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
			
			// A null list is sent as count -1 and an empty one as 0. For example, one dropped
			// troop gives 1 followed by one nested macro.
			MessageUtil.WriteInt32(buffer, DropedTroopInfoList == null ? -1 : DropedTroopInfoList.Length);
			
			if (DropedTroopInfoList != null) {
				foreach (DropedTroopInfoMacro MacroElement in DropedTroopInfoList) {
					MessageUtil.WriteMacro(buffer, MacroElement);
				}
			}
			// DropedHeroInfo is written after the last troop element, so ReadImpl finds it only
			// once exactly the counted elements have been consumed.
			MessageUtil.WriteMacro(buffer, DropedHeroInfo);
			
			MessageUtil.WriteBool(buffer, IsDropAllianceTroop);
			
			MessageUtil.WriteFloat(buffer, HeroDamage);
			
			MessageUtil.WriteFloat(buffer, TotalDamage);
		}
		
		/**
			从缓冲区中读消息。 
			@param buffer
					数据来源缓冲区。
		*/
		public override void ReadImpl(RudpBuffer buffer) {
			// This reads in the same order WriteImpl writes, so both methods must change together.
			BVictory = MessageUtil.ReadBool(buffer);
			
			DamagePercentage = MessageUtil.ReadFloat(buffer);
			
			int DropedTroopInfoList_Length0 = MessageUtil.ReadInt32(buffer);
			// A negative count skips the block and leaves DropedTroopInfoList as it was, which is
			// null on a new instance.
			if (DropedTroopInfoList_Length0 >= 0) {
				System.Collections.Generic.List<DropedTroopInfoMacro> DropedTroopInfoList_Items0 = new System.Collections.Generic.List<DropedTroopInfoMacro>();
				for (int DropedTroopInfoList_i0=0; DropedTroopInfoList_i0<DropedTroopInfoList_Length0; ++DropedTroopInfoList_i0) {
					// Each element is cast to DropedTroopInfoMacro, and the cast throws
					// InvalidCastException if the nested macro is of another class.
					DropedTroopInfoList_Items0.Add((DropedTroopInfoMacro) MessageUtil.ReadMacro(buffer));
				}
				DropedTroopInfoList = DropedTroopInfoList_Items0.ToArray();
			}
			DropedHeroInfo = (DropedHeroInfoMacro) MessageUtil.ReadMacro(buffer);
			
			IsDropAllianceTroop = MessageUtil.ReadBool(buffer);
			
			HeroDamage = MessageUtil.ReadFloat(buffer);
			
			TotalDamage = MessageUtil.ReadFloat(buffer);
		}
		
		/** 如果传入的参数与本身相等，返回true，否则返回false。 */
		public override bool Equals(object obj) {
			// The as operator yields null for a null argument or another class, and both return
			// false.
			ChallengeReportMacro rhs = obj as ChallengeReportMacro; 

			if (rhs == null) {
				return false;
			}
			// Floats use float.Equals, so NaN equals NaN. The chain stops at the first differing
			// property.
			bool result = (new EqualsBuilder())
				.IsEquals
				&& BVictory == rhs.BVictory
				&& DamagePercentage.Equals(rhs.DamagePercentage)
				&& DropedTroopInfoListEquals(DropedTroopInfoList, rhs.DropedTroopInfoList)
				&& object.Equals(DropedHeroInfo, rhs.DropedHeroInfo)
				&& IsDropAllianceTroop == rhs.IsDropAllianceTroop
				&& HeroDamage.Equals(rhs.HeroDamage)
				&& TotalDamage.Equals(rhs.TotalDamage);
			return result;
		}

		/// <summary>
		/// The a == b check covers both-null and same-array cases up front. A single null or
		/// differing lengths fail. After that, elements compare pairwise with object.Equals, so
		/// [t1, null] equals [t1, null].
		/// </summary>
		private static bool DropedTroopInfoListEquals(DropedTroopInfoMacro[] a, DropedTroopInfoMacro[] b) {
			if (a == b) {
				return true;
			}
			if (a == null || b == null || a.Length != b.Length) {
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
		
		public override string ToString() {
			System.Text.StringBuilder str = new System.Text.StringBuilder();
			str.Append("ChallengeReportMacro [");
			
			str.Append("BVictory = ");
			str.Append(BVictory);
			str.Append(", ");
			str.Append("DamagePercentage = ");
			str.Append(DamagePercentage);
			str.Append(", ");
			str.Append("DropedTroopInfoList = ");
			// Appending the array writes its type name, not the troops it holds.
			str.Append(DropedTroopInfoList);
			str.Append(", ");
			str.Append("DropedHeroInfo = ");
			str.Append(DropedHeroInfo);
			str.Append(", ");
			str.Append("IsDropAllianceTroop = ");
			str.Append(IsDropAllianceTroop);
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

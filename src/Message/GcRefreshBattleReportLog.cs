/*
 * Message type 207 that sends two report lists, battle reports first and then challenge reports.
 * Each list is written as an Int32 count followed by that many macros, with -1 marking a null
 * list. ReadImpl consumes the lists in the same order, so reordering either method would misalign
 * every read that follows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Common.Utils;

using Rudp;

namespace Message {
	public class GcRefreshBattleReportLog : AbstractNetMessage {
		public GcRefreshBattleReportLog() {
		}
		public GcRefreshBattleReportLog(BattleReportLogMacro[] BattleReportLogList, ChallengeReportLogMacro[] ChallengeReportLogList) {
			this.BattleReportLogList = BattleReportLogList;
			this.ChallengeReportLogList = ChallengeReportLogList;
		}
		public BattleReportLogMacro[] BattleReportLogList { get; set; }
		public ChallengeReportLogMacro[] ChallengeReportLogList { get; set; }
		public override short Type { get { return 207;} }
		public override string TypeName { get { return "GC_REFRESH_BATTLE_REPORT_LOG";} }
		/// <summary>
		/// No local macro types exist for this message, so any call throws ArgumentException with
		/// the type number.
		/// </summary>
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}		
		public override void WriteImpl(RudpBuffer buffer) {
			// A null array is written as count -1 so the reader can tell it apart from an empty
			// array, which is written as count 0 with no elements after it.
			if(BattleReportLogList == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				// For example, two entries write 2 and then two macros in array order.
				MessageUtil.WriteInt32(buffer, BattleReportLogList.Length);
				foreach(BattleReportLogMacro _v_ in BattleReportLogList) {
					MessageUtil.WriteMacro(buffer, _v_);
				}
			}			
			if(ChallengeReportLogList == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, ChallengeReportLogList.Length);
				foreach(ChallengeReportLogMacro _v_ in ChallengeReportLogList) {
					MessageUtil.WriteMacro(buffer, _v_);
				}
			}
		}
		public override void ReadImpl(RudpBuffer buffer) {
			{
				int len = MessageUtil.ReadInt32(buffer);
				// A negative count skips the block and leaves BattleReportLogList as it was, which
				// is null on a freshly constructed message. Count 0 yields an empty array.
				if(len >= 0) {
					List<BattleReportLogMacro> list = new List<BattleReportLogMacro>();
					for(int i=0;i<len;i++) {
						list.Add((BattleReportLogMacro)MessageUtil.ReadMacro(buffer));
					}
					BattleReportLogList = list.ToArray();
				}
			}
			{
				// This count is read only after every battle entry has been consumed, which
				// matches the order WriteImpl uses.
				int len = MessageUtil.ReadInt32(buffer);
				if(len >= 0) {
					List<ChallengeReportLogMacro> list = new List<ChallengeReportLogMacro>();
					for(int i=0;i<len;i++) {
						list.Add((ChallengeReportLogMacro)MessageUtil.ReadMacro(buffer));
					}
					ChallengeReportLogList = list.ToArray();
				}
			}
		}
		public override bool Equals(object obj) {
			GcRefreshBattleReportLog tmp = obj as GcRefreshBattleReportLog;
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
			buffer.Append("GcRefreshBattleReportLog [");
			buffer.Append("BattleReportLogList = ");
			buffer.Append(BattleReportLogList);
			buffer.Append(", ");
			buffer.Append("ChallengeReportLogList = ");
			buffer.Append(ChallengeReportLogList);
			buffer.Append("]");
			return buffer.ToString();
		}
	}

}

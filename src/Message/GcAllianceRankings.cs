/*
 * Serializes a paged alliance ranking message made of a page number, an array of ranking entries
 * and one more ranking entry named SelfInfo. WriteImpl writes PageNum, then the array as an Int32
 * count (-1 for null) followed by its macros, then SelfInfo as a single macro. ReadImpl consumes
 * the same three parts in the same order. SelfInfo is read only after every array item, so the
 * array count must be exact.
 */
using System;
using UnityEngine;
using Rudp;
using System.Text;
using Message;

namespace Message
{
    public class GcAllianceRankings : AbstractNetMessage
    {

        public GcAllianceRankings() {
        }

        /// <summary>
        /// Keeps references to the given array and macro without copying either.
        /// </summary>
        public GcAllianceRankings(int PageNum, AllianceRankingsMacro[] Rankings, AllianceRankingsMacro SelfInfo) {
            this.PageNum = PageNum;
            this.Rankings = Rankings;
            this.SelfInfo = SelfInfo;
          }

        public int PageNum { get; set; }
        public AllianceRankingsMacro[] Rankings { get; set; }
        public AllianceRankingsMacro SelfInfo { get; set; }


        /**
         * <summary>message type</summary>
         */
        public override short Type {
            get { return 325; }
        }


        /**
         * <summary>message type name</summary>
         */
        public override string TypeName {
            get { return "GC_ALLIANCE_RANKINGS"; }
        }

        /**
         * <summary>Create new local macro</summary>
         */
        protected override AbstractMacro NewLocal(short type) {
            // Throws ArgumentException for every type code.
            throw new ArgumentException("local " + type + "'s class does not exist");
        }

        /**
         * <summary>Serialize data</summary>
         * 
         * <param name = "buffer">RudpBuffer</param>
         */
        public override void WriteImpl(RudpBuffer buffer) {
			// PageNum comes first, so the reader takes the first Int32 as the page and the second
			// as the array count.
			MessageUtil.WriteInt32(buffer, PageNum);
			if (Rankings == null) {
				// A null Rankings array is sent as count -1 with no items.
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, Rankings.Length);
				// For example, a count of 10 is followed by ten macros and then SelfInfo.
				foreach (AllianceRankingsMacro item0 in Rankings) {
					MessageUtil.WriteMacro(buffer, item0);
				}
			}
			// Written after all ranking items, with no count prefix.
			MessageUtil.WriteMacro(buffer, SelfInfo);
        }



        /**
         * <summary>Deserialize data</summary>
         * 
         * <param name = "buffer">RudpBuffer</param>
         */
        public override void ReadImpl(RudpBuffer buffer) {
			PageNum = MessageUtil.ReadInt32(buffer);
			int RankingsLength = MessageUtil.ReadInt32(buffer);
			// A negative count leaves Rankings unassigned. A count of 0 gives an empty array.
			if (RankingsLength >= 0) {
				Rankings = new AllianceRankingsMacro[RankingsLength];
				for (int i0 = 0; i0 < RankingsLength; i0++) {
					Rankings[i0] = (AllianceRankingsMacro)MessageUtil.ReadMacro(buffer);
				}
			}
			// Read last. If fewer or more ranking items were consumed above, this read lands on
			// the wrong bytes.
			SelfInfo = (AllianceRankingsMacro)MessageUtil.ReadMacro(buffer);
        }



        /**
         * <summary>Check equals with another object</summary>
         * 
         * <param name = "obj">Another object</param>
         * <returns>Return true if equals another object</returns>
         */
    	public override bool Equals(object obj) 
    	{
    		// Returns false when the argument is null or not a GcAllianceRankings.
    		GcAllianceRankings that = obj as GcAllianceRankings;
    		if (that == null) {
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
    		StringBuilder sb = new StringBuilder();
    		sb.Append("GcAllianceRankings [");
    		
    		sb.Append("PageNum = ");
    		sb.Append(PageNum);
    		sb.Append(", ");
    		sb.Append("Rankings = ");
    		// Appends the array type name, not the entries.
    		sb.Append(Rankings);
    		sb.Append(", ");
    		sb.Append("SelfInfo = ");
    		sb.Append(SelfInfo);
    		
    		sb.Append("]");
    		return sb.ToString();
    	}
    }
}

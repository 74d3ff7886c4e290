/*
 * Carries one network message holding a single array of QuestMacro. On write it sends an Int32
 * count, with -1 for a null list, and then each quest macro in order. On read it allocates a new
 * array only for a count of zero or more, so null and empty lists stay distinct across the wire.
 */
using System;
using UnityEngine;
using Rudp;
using System.Text;
using Message;

namespace Message
{
    public class GcAllQuestList : AbstractNetMessage
    {

        public GcAllQuestList() {
        }

        /// <summary>
        /// Stores the caller's array reference itself, so later edits to that array affect what is
        /// sent.
        /// </summary>
        public GcAllQuestList(QuestMacro[] QuestList) {
            this.QuestList = QuestList;
          }

        public QuestMacro[] QuestList { get; set; }


        /**
         * <summary>message type</summary>
         */
        public override short Type {
            get { return 601; }
        }


        /**
         * <summary>message type name</summary>
         */
        public override string TypeName {
            get { return "GC_ALL_QUEST_LIST"; }
        }

        /**
         * <summary>Create new local macro</summary>
         */
        protected override AbstractMacro NewLocal(short type) {
            // Rejects every type code with ArgumentException.
            throw new ArgumentException("local " + type + "'s class does not exist");
        }

        /**
         * <summary>Serialize data</summary>
         * 
         * <param name = "buffer">RudpBuffer</param>
         */
        public override void WriteImpl(RudpBuffer buffer) {
			// A null list becomes count -1, and nothing else is written.
			if (QuestList == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				// For example, two quests produce Int32 2 and then two macros.
				MessageUtil.WriteInt32(buffer, QuestList.Length);
				foreach (QuestMacro item0 in QuestList) {
					MessageUtil.WriteMacro(buffer, item0);
				}
			}
        }



        /**
         * <summary>Deserialize data</summary>
         * 
         * <param name = "buffer">RudpBuffer</param>
         */
        public override void ReadImpl(RudpBuffer buffer) {
			int QuestListLength = MessageUtil.ReadInt32(buffer);
			// A negative count leaves QuestList unassigned, so it stays null on a fresh instance
			// or keeps its earlier array on a reused one.
			if (QuestListLength >= 0) {
				QuestList = new QuestMacro[QuestListLength];
				for (int i0 = 0; i0 < QuestListLength; i0++) {
					// A macro of another class at this position makes the cast throw
					// InvalidCastException.
					QuestList[i0] = (QuestMacro)MessageUtil.ReadMacro(buffer);
				}
			}
        }



        /**
         * <summary>Check equals with another object</summary>
         * 
         * <param name = "obj">Another object</param>
         * <returns>Return true if equals another object</returns>
         */
    	public override bool Equals(object obj) 
    	{
    		// The as-cast makes null and other types compare unequal.
    		GcAllQuestList that = obj as GcAllQuestList;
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
    		sb.Append("GcAllQuestList [");
    		
    		sb.Append("QuestList = ");
    		// Prints the array type name rather than the quests.
    		sb.Append(QuestList);
    		
    		sb.Append("]");
    		return sb.ToString();
    	}
    }
}

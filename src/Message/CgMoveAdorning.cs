/*
 * Carries a player id and an array of MoveBuildingMacro entries as message code 180. WriteImpl
 * writes PlayerId, then the array count (-1 for a null array), then each entry through
 * MessageUtil.WriteMacro. ReadImpl reverses this and casts each macro it reads back to
 * MoveBuildingMacro.
 */
using System;
using System.Collections.Generic;
using Rudp;
using System.Text;


namespace Message
{
    public class CgMoveAdorning : AbstractNetMessage
    {       
        public CgMoveAdorning()
        {           
        }
        public CgMoveAdorning(long PlayerId, MoveBuildingMacro[] MoveAdorning)
        {    
            this.PlayerId = PlayerId;           
            this.MoveAdorning = MoveAdorning;
        }
        
        //Getter&Setters
        public long PlayerId { get; set; }
        
        public MoveBuildingMacro[] MoveAdorning { get; set; }
        
        public override short Type
        {
            get
            {
                return 180;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_MOVE_ADORNING";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
			throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {            
            MessageUtil.WriteInt64(buffer, PlayerId);
                        
			if(MoveAdorning == null)
            {
                // -1 tells the reader the array was null. An empty array is written as 0 instead,
                // so the two cases stay distinct after reading back.
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
				MessageUtil.WriteInt32(buffer, MoveAdorning.Length);
				foreach (MoveBuildingMacro msg in MoveAdorning)
				{
				    // Each element goes through WriteMacro in array order; for a two-entry array
				    // the buffer gets count 2 followed by both macros.
				    MessageUtil.WriteMacro(buffer, msg);
				}
            }        
        }
        public override void ReadImpl(RudpBuffer buffer)
        {           
			PlayerId = MessageUtil.ReadInt64(buffer);
			         
			int MoveAdorningLength = MessageUtil.ReadInt32(buffer);
            // A negative count reads nothing further and leaves MoveAdorning as it was, which is
            // null on a new instance.
            if(MoveAdorningLength >= 0)
			{
			    List<MoveBuildingMacro> MoveAdorningList = new List<MoveBuildingMacro>();
			    for(int i = 0; i < MoveAdorningLength; i++)
			    {
			        // Each macro read is cast to MoveBuildingMacro. A macro of another class makes
			        // the cast throw InvalidCastException, while a null entry is stored as null.
			        MoveAdorningList.Add((MoveBuildingMacro)MessageUtil.ReadMacro(buffer));
			    }
			    MoveAdorning = MoveAdorningList.ToArray();
            }			
        }

        public override bool Equals(System.Object obj)
        {
            CgMoveAdorning other = obj as CgMoveAdorning;
            if (other == null)
                return false;

            EqualsBuilder builder = new EqualsBuilder();
            return builder.IsEquals;
        }

        public override int GetHashCode()
        {
            HashCodeBuilder builder = new HashCodeBuilder();
            return builder.HashCode;
        }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            
            str.Append("CgMoveAdorning [");

            str.Append("PlayerId = ");

            str.Append(PlayerId);

            str.Append(", ");

            str.Append("MoveAdorning = ");

            // The array is appended as one object, so the text comes from the array's ToString and
            // not from the entries.
            str.Append(MoveAdorning);

            str.Append("]");

			return str.ToString();
        }
    }
}

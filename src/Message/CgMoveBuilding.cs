/*
 * Sends a player id and an array of MoveBuildingMacro values as message code 111. The array is
 * framed by a leading count, where -1 encodes null, followed by one macro per element. ReadImpl
 * reads the count and rebuilds the array only when it is zero or more.
 */
using System;
using System.Collections.Generic;
using Rudp;
using System.Text;


namespace Message
{
    public class CgMoveBuilding : AbstractNetMessage
    {       
        public CgMoveBuilding()
        {           
        }
        public CgMoveBuilding(long PlayerId, MoveBuildingMacro[] MoveBuilding)
        {    
            this.PlayerId = PlayerId;           
            this.MoveBuilding = MoveBuilding;
        }
        
        //Getter&Setters
        public long PlayerId { get; set; }
        
        public MoveBuildingMacro[] MoveBuilding { get; set; }
        
        public override short Type
        {
            get
            {
                return 111;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_MOVE_BUILDING";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
			throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {            
            MessageUtil.WriteInt64(buffer, PlayerId);
                        
			if(MoveBuilding == null)
            {
                // -1 keeps a null array apart from an empty one, which goes out as a count of 0
                // with no macros after it.
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
				// The count written here tells ReadImpl how many ReadMacro calls to make, so it
				// must equal the number of macros the loop below writes.
				MessageUtil.WriteInt32(buffer, MoveBuilding.Length);
				foreach (MoveBuildingMacro msg in MoveBuilding)
				{
				    MessageUtil.WriteMacro(buffer, msg);
				}
            }        
        }
        public override void ReadImpl(RudpBuffer buffer)
        {           
			PlayerId = MessageUtil.ReadInt64(buffer);
			         
			int MoveBuildingLength = MessageUtil.ReadInt32(buffer);
            // When the count is -1, MoveBuilding is not assigned and keeps its previous value,
            // which is null for an instance made by the parameterless constructor.
            if(MoveBuildingLength >= 0)
			{
			    List<MoveBuildingMacro> MoveBuildingList = new List<MoveBuildingMacro>();
			    for(int i = 0; i < MoveBuildingLength; i++)
			    {
			        // The explicit cast throws InvalidCastException if ReadMacro returns another
			        // macro class; a null result is kept as a null element.
			        MoveBuildingList.Add((MoveBuildingMacro)MessageUtil.ReadMacro(buffer));
			    }
			    MoveBuilding = MoveBuildingList.ToArray();
            }			
        }

        public override bool Equals(System.Object obj)
        {
            CgMoveBuilding other = obj as CgMoveBuilding;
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
            
            str.Append("CgMoveBuilding [");

            str.Append("PlayerId = ");

            str.Append(PlayerId);

            str.Append(", ");

            str.Append("MoveBuilding = ");

            str.Append(MoveBuilding);

            str.Append("]");

			return str.ToString();
        }
    }
}

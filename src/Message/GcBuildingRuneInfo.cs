/*
 * Carries two ints, a building id and a rune id, which are written and read as consecutive Int32
 * values in that order.
 */
using System.Text;
using System;
using UnityEngine;

namespace Message
{
    public class GcBuildingRuneInfo : AbstractNetMessage
    {
	/// 镶嵌符文的建筑id
	    public int  BuildingId{ get; set;}
	/// 镶嵌的符文id
	    public int  RuneIdEquiped{ get; set;}
        
		public GcBuildingRuneInfo()
		{
		}

		public GcBuildingRuneInfo(
    		    int BuildingId,
    		    int RuneIdEquiped		)
		{
    		    // Stores both ids as given; nothing is checked here.
    		    this.BuildingId= BuildingId;
    		    this.RuneIdEquiped= RuneIdEquiped;
		}

		public override short Type
		{
			// Constant id for this message kind, returned by every instance.
			get { return 1213; }
		}
		
        public override string TypeName
        {
            get { return "GC_BUILDING_RUNE_INFO"; }
        }

		protected override AbstractMacro NewLocal(short type)
		{
			// No local macros belong here, so any type id passed in throws an ArgumentException.
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			// BuildingId must come before RuneIdEquiped; swapping the order on one side without
			// the other swaps the two values on receipt.
			MessageUtil.WriteInt32(buffer, BuildingId);
			MessageUtil.WriteInt32(buffer, RuneIdEquiped);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			BuildingId = MessageUtil.ReadInt32(buffer);
			RuneIdEquiped = MessageUtil.ReadInt32(buffer);
		}
		
		public override bool Equals(object obj)
		{
			// Returns false for null or another type; otherwise it returns the builder's result.
			GcBuildingRuneInfo o = obj as GcBuildingRuneInfo ;
			if (o == null)
			{
				return false;	
			}
			var builder = new EqualsBuilder();
		    
    		var IsEquals = builder.IsEquals;
    		return IsEquals;
		}

		public override int GetHashCode()
		{
			return new HashCodeBuilder().HashCode;
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
		    builder.Append("GcBuildingRuneInfo [");
            
		        builder.Append("BuildingId");
		        builder.Append(" = ");
		        builder.Append(BuildingId);
		        builder.Append(", ");
		        builder.Append("RuneIdEquiped");
		        builder.Append(" = ");
		        builder.Append(RuneIdEquiped);
		        
			builder.Append("]");
			return builder.ToString();
		}
	}
}

/*
 * Sends a player id together with a ClanInfoMacro as message code 318. WriteImpl writes PlayerId
 * and then hands the macro to MessageUtil.WriteMacro. ReadImpl reads the id and then casts
 * whatever MessageUtil.ReadMacro returns to ClanInfoMacro.
 */
using System;
using Rudp;
using System.Text;


namespace Message
{
    public class CgModifyClan : AbstractNetMessage
    {       
        public CgModifyClan()
        {           
        }
        public CgModifyClan(long PlayerId, ClanInfoMacro ClanInfo)
        {    
            this.PlayerId = PlayerId;           
            this.ClanInfo = ClanInfo;
        }
        
        //Getter&Setters
        public long PlayerId { get; set; }
        
        public ClanInfoMacro ClanInfo { get; set; }
        
        public override short Type
        {
            get
            {
                return 318;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_MODIFY_CLAN";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
			// This message creates no nested macro types itself, so every type number here raises
			// an ArgumentException.
			throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {            
            MessageUtil.WriteInt64(buffer, PlayerId);
                        
            MessageUtil.WriteMacro(buffer, ClanInfo);            
        }
        public override void ReadImpl(RudpBuffer buffer)
        {           
			PlayerId = MessageUtil.ReadInt64(buffer);
			         
			// The cast is explicit, so if ReadMacro produces an object of another macro class an
			// InvalidCastException is thrown. A null result passes the cast and leaves ClanInfo
			// null.
			ClanInfo = (ClanInfoMacro)MessageUtil.ReadMacro(buffer);			
        }

        public override bool Equals(System.Object obj)
        {
            CgModifyClan other = obj as CgModifyClan;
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
            
            str.Append("CgModifyClan [");

            str.Append("PlayerId = ");

            str.Append(PlayerId);

            str.Append(", ");

            str.Append("ClanInfo = ");

            // ClanInfo is appended through its own ToString, and a null ClanInfo adds nothing
            // after "ClanInfo = ".
            str.Append(ClanInfo);

            str.Append("]");

			return str.ToString();
        }
    }
}

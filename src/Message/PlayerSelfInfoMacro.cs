/*
 * Carries the local player's experience and level as two 4-byte integers and writes them to or
 * reads them from a Rudp.RudpBuffer, experience first. MacroFactory.NewMacro maps code 125 to this
 * class, the same value its MacroType property returns.
 */
namespace Message
{
    /// <summary>
    /// <p>Generated Macro class
    /// <p>MacroType=125, groupName=playerSelfInfoMacro, className=PlayerSelfInfoMacro
    /// </summary>
    public class PlayerSelfInfoMacro : AbstractMacro
    {
    
        /// <summary>
        /// MacroFactory.NewMacro uses this constructor for code 125, so both values start at 0.
        /// </summary>
        public PlayerSelfInfoMacro()
        {
        }
    
        public PlayerSelfInfoMacro(int PlayerExp, int PlayerLevel)
        {
            this.PlayerExp = PlayerExp;
            this.PlayerLevel = PlayerLevel;
        }
    
        public int PlayerExp { get; set; }
        public int PlayerLevel { get; set; }
    
        public override short MacroType
        {
            // Fully qualified because the property's own name, MacroType, hides the class name
            // inside this type.
            get { return (short)Message.MacroType.PLAYER_SELF_INFO_MACRO; }
        }
    
        protected override AbstractMacro NewLocal(short type)
        {
            // No local sub-macros exist for this type, so every call throws ArgumentException
            // naming the type.
            throw new System.ArgumentException("local " +type+"'s class does not exist");
        }

        public override void WriteImpl(Rudp.RudpBuffer buffer)
        {
            // Eight bytes in all: PlayerExp first, then PlayerLevel.
            MessageUtil.WriteInt32(buffer, PlayerExp);
            MessageUtil.WriteInt32(buffer, PlayerLevel);
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer)
        {
            // Both fields are 4-byte integers, so reading them in the wrong order would silently
            // swap experience and level; this order matches WriteImpl.
            PlayerExp = MessageUtil.ReadInt32(buffer);
            PlayerLevel = MessageUtil.ReadInt32(buffer);
        }

        public override bool Equals(object obj)
        {
            PlayerSelfInfoMacro other = obj as PlayerSelfInfoMacro;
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
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("PlayerSelfInfoMacro [");
            sb.Append("PlayerExp = ");
            sb.Append(PlayerExp);
            sb.Append(", ");
            sb.Append("PlayerLevel = ");
            sb.Append(PlayerLevel);
            sb.Append("]");
            return sb.ToString();
        }
    }    
}

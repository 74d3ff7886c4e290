/*
 * Carries a building's integer Uid and two float coordinates, Position_x and Position_z. It writes
 * them to or reads them from a Rudp.RudpBuffer in that fixed order. The code 135 returned by
 * MacroType is the one MacroFactory maps back to this class.
 */
namespace Message
{
    /// <summary>
    /// <p>Generated Macro class
    /// <p>MacroType=135, groupName=moveBuildingMacro, className=MoveBuildingMacro
    /// </summary>
    public class MoveBuildingMacro : AbstractMacro
    {
    
        /// <summary>
        /// MacroFactory.NewMacro uses this constructor for code 135, leaving Uid at 0 and both
        /// coordinates at 0.0 until they are set or read.
        /// </summary>
        public MoveBuildingMacro()
        {
        }
    
        public MoveBuildingMacro(int Uid, float Position_x, float Position_z)
        {
            this.Uid = Uid;
            this.Position_x = Position_x;
            this.Position_z = Position_z;
        }
    
        public int Uid { get; set; }
        public float Position_x { get; set; }
        public float Position_z { get; set; }
    
        public override short MacroType
        {
            // Fully qualified because the property's own name, MacroType, hides the class name
            // inside this type.
            get { return (short) Message.MacroType.MOVE_BUILDING_MACRO; }
        }
    
        protected override AbstractMacro NewLocal(short type)
        {
            // No local sub-macros exist for this type, so every call throws ArgumentException
            // naming the type.
            throw new System.ArgumentException("local " +type+"'s class does not exist");
        }

        public override void WriteImpl(Rudp.RudpBuffer buffer)
        {
            // Layout: a 4-byte Uid, then the two floats with x before z; ReadImpl reads them in
            // the same order.
            MessageUtil.WriteInt32(buffer, Uid);
            MessageUtil.WriteFloat(buffer, Position_x);
            MessageUtil.WriteFloat(buffer, Position_z);
        }

        public override void ReadImpl(Rudp.RudpBuffer buffer)
        {
            // Swapping the two float reads would go undetected, because both have the same width,
            // and would exchange the coordinates.
            Uid = MessageUtil.ReadInt32(buffer);
            Position_x = MessageUtil.ReadFloat(buffer);
            Position_z = MessageUtil.ReadFloat(buffer);
        }

        public override bool Equals(object obj)
        {
            MoveBuildingMacro other = obj as MoveBuildingMacro;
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
            sb.Append("MoveBuildingMacro [");
            sb.Append("Uid = ");
            sb.Append(Uid);
            sb.Append(", ");
            sb.Append("Position_x = ");
            sb.Append(Position_x);
            sb.Append(", ");
            sb.Append("Position_z = ");
            sb.Append(Position_z);
            sb.Append("]");
            return sb.ToString();
        }
    }    
}

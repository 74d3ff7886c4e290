/*
 * Message macro with type code 136 that carries an integer get-type and a nested equipment record.
 * WriteImpl and ReadImpl must keep the same field order, writing and reading the int before the
 * nested macro.
 */
using System;
using System.Text;
using Rudp;
using Message;


namespace Message {
public class UntreatedEquipMacro : AbstractMacro
{
	public const int TYPE = 136;

    public UntreatedEquipMacro() 
	{
	}

	public UntreatedEquipMacro(int EquipGetType, RecordEquipmentInfoMacro Equip) 
	{
		this.EquipGetType = EquipGetType;
		this.Equip = Equip;
	}
	public int EquipGetType { get; set; }
	public RecordEquipmentInfoMacro Equip { get; set; }

    public override short MacroType
    {
        get { return TYPE; }
    }

    /// <summary>
    /// Creating a local nested macro is not supported; any type throws ArgumentException naming
    /// that type.
    /// </summary>
    protected override AbstractMacro NewLocal(short type)
    {
        throw new ArgumentException("local " + type + "'s class does not exist");
    }
     
    public override void WriteImpl(RudpBuffer buffer) 
	{
		MessageUtil.WriteInt32(buffer, EquipGetType);
		MessageUtil.WriteMacro(buffer, Equip);
	}

    public override void ReadImpl(RudpBuffer buffer)
    {
		EquipGetType = MessageUtil.ReadInt32(buffer);
		// The explicit cast throws InvalidCastException if ReadMacro yields a macro of another
		// type, while a null result stays null.
		Equip = (RecordEquipmentInfoMacro)MessageUtil.ReadMacro(buffer);
    }

    public override bool Equals(object obj)
    {
        UntreatedEquipMacro o = obj as UntreatedEquipMacro;
        if (o == null)
        {
            return false;
        }
        bool result = new EqualsBuilder().IsEquals
            && EquipGetType == o.EquipGetType
            && object.Equals(Equip, o.Equip);
        return result;
    }

    public override int GetHashCode()
    {
        int result = new HashCodeBuilder()
				.HashCode;
        return result;
    }
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("UntreatedEquipMacro [");
			sb.Append("EquipGetType = ");
			sb.Append(EquipGetType);
				
			sb.Append(", ");
			sb.Append("Equip = ");
			// A null Equip appends nothing, giving output such as "Equip = ]".
			sb.Append(Equip);
				
        sb.Append("]");
        return sb.ToString();
    }




}
}

/*
 * Message macro with type code 157 that carries two integers, a get-type and an item id. Both are
 * written and read as 32-bit values in that order. WriteImpl and ReadImpl must keep the same
 * order, or the two fields arrive swapped.
 */
using System;
using System.Text;
using Rudp;
using Message;


namespace Message {
public class UntreatedItemListMacro : AbstractMacro
{
	public const int TYPE = 157;

    public UntreatedItemListMacro() 
	{
	}

	public UntreatedItemListMacro(int ItemGetType, int ItemId) 
	{
		this.ItemGetType = ItemGetType;
		this.ItemId = ItemId;
	}
	public int ItemGetType { get; set; }
	public int ItemId { get; set; }

    public override short MacroType
    {
        get { return TYPE; }
    }

    /// <summary>
    /// Creating a local nested macro is not supported, and every call throws ArgumentException.
    /// </summary>
    protected override AbstractMacro NewLocal(short type)
    {
        throw new ArgumentException("local " + type + "'s class does not exist");
    }
     
    public override void WriteImpl(RudpBuffer buffer) 
	{
		MessageUtil.WriteInt32(buffer, ItemGetType);
		MessageUtil.WriteInt32(buffer, ItemId);
	}

    public override void ReadImpl(RudpBuffer buffer)
    {
		ItemGetType = MessageUtil.ReadInt32(buffer);
		ItemId = MessageUtil.ReadInt32(buffer);
    }

    public override bool Equals(object obj)
    {
        // A null or differently typed obj makes the as-cast yield null, so the method returns
        // false.
        UntreatedItemListMacro o = obj as UntreatedItemListMacro;
        if (o == null)
        {
            return false;
        }
        bool result = new EqualsBuilder().IsEquals;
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
        // For ItemGetType 1 and ItemId 5, the output reads "UntreatedItemListMacro [ItemGetType =
        // 1, ItemId = 5]".
        sb.Append("UntreatedItemListMacro [");
			sb.Append("ItemGetType = ");
			sb.Append(ItemGetType);
				
			sb.Append(", ");
			sb.Append("ItemId = ");
			sb.Append(ItemId);
				
        sb.Append("]");
        return sb.ToString();
    }




}
}

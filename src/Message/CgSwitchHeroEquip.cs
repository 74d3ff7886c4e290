/*
 * Carries a PlayerId, a HeroName and an EquipmentIndex in a message with the fixed type code 114.
 * WriteImpl writes the long PlayerId and then the two ints, and ReadImpl reads them back in that
 * order. HeroName is an int, not text, and travels as an Int32.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
public class CgSwitchHeroEquip : AbstractNetMessage
{

    public CgSwitchHeroEquip()
    {
    }

    public CgSwitchHeroEquip(long PlayerId, int HeroName, int EquipmentIndex)
    {
        this.PlayerId = PlayerId;
        this.HeroName = HeroName;
        this.EquipmentIndex = EquipmentIndex;
    }

    public long PlayerId{ get; set; }

    public int HeroName{ get; set; }

    public int EquipmentIndex{ get; set; }

    public override short Type
    {
        get
        {
            return 114;
        }
    }

    public override string TypeName
    {
        get
        {
            return "CG_SWITCH_HERO_EQUIP";
        }
    }

    /// <summary>
    /// Every call throws ArgumentException naming the requested type number.
    /// </summary>
    protected override AbstractMacro NewLocal(short type)
    {
        throw new System.ArgumentException("local " + type + "'s class does not exist");
    }

    /// <summary>
    /// HeroName and EquipmentIndex are both Int32 values, so swapping their order on one side only
    /// would exchange the two values on arrival without any error.
    /// </summary>
    public override void WriteImpl(RudpBuffer buffer)
    {
        MessageUtil.WriteInt64(buffer, PlayerId);
        MessageUtil.WriteInt32(buffer, HeroName);
        MessageUtil.WriteInt32(buffer, EquipmentIndex);
    }

    /// <summary>
    /// The reads mirror WriteImpl: PlayerId, then HeroName, then EquipmentIndex.
    /// </summary>
    public override void ReadImpl(RudpBuffer buffer)
    {
        PlayerId = MessageUtil.ReadInt64(buffer);
        HeroName = MessageUtil.ReadInt32(buffer);
        EquipmentIndex = MessageUtil.ReadInt32(buffer);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        CgSwitchHeroEquip that = obj as CgSwitchHeroEquip;
        if (that == null)
        {
            return false;
        }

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
        StringBuilder builder = new StringBuilder();
        builder.Append("CgSwitchHeroEquip [");
        builder.Append("PlayerId = ");
        builder.Append(PlayerId);
        builder.Append(", ");
        builder.Append("HeroName = ");
        builder.Append(HeroName);
        builder.Append(", ");
        builder.Append("EquipmentIndex = ");
        builder.Append(EquipmentIndex);
        builder.Append("]");
        return builder.ToString();
    }
}

}

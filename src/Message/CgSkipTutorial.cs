/*
 * Carries one PlayerId in a message with the fixed type code 176. WriteImpl and ReadImpl move that
 * single long through MessageUtil.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
public class CgSkipTutorial : AbstractNetMessage
{

    public CgSkipTutorial()
    {
    }

    public CgSkipTutorial(long PlayerId)
    {
        this.PlayerId = PlayerId;
    }

    public long PlayerId{ get; set; }

    public override short Type
    {
        get
        {
            return 176;
        }
    }

    public override string TypeName
    {
        get
        {
            return "CG_SKIP_TUTORIAL";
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
    /// The body is only PlayerId as an Int64, and ReadImpl reads it back the same way.
    /// </summary>
    public override void WriteImpl(RudpBuffer buffer)
    {
        MessageUtil.WriteInt64(buffer, PlayerId);
    }

    public override void ReadImpl(RudpBuffer buffer)
    {
        PlayerId = MessageUtil.ReadInt64(buffer);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        CgSkipTutorial that = obj as CgSkipTutorial;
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
        builder.Append("CgSkipTutorial [");
        builder.Append("PlayerId = ");
        builder.Append(PlayerId);
        builder.Append("]");
        return builder.ToString();
    }
}

}

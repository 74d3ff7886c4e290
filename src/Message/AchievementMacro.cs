/*
 * Carries one achievement's state as network macro type 127: its id, unlocked and claimed flags,
 * and completion count. WriteImpl writes an int32, two bools and an int32, and ReadImpl reads them
 * back in the same order.
 */
using System;
using System.Text;
using Rudp;


/// <summary>
/// MACRO_ACHIEVEMENT
/// </summary>
namespace Message
{
public class AchievementMacro : AbstractMacro
{
    public AchievementMacro() {}
    
    public AchievementMacro(int Uid, bool Unlocked, bool Claimed, int CompleteNum)
    {
        this.Uid = Uid;
        this.Unlocked = Unlocked;
        this.Claimed = Claimed;
        this.CompleteNum = CompleteNum;
    }
    
    
    public int Uid { get; set; }
    public bool Unlocked { get; set; }
    public bool Claimed { get; set; }
    public int CompleteNum { get; set; }

    public override short MacroType { get { return 127; } }
    protected override AbstractMacro NewLocal(short type) { throw new ArgumentException("local " + type + "'s class does not exist"); }
    /// <summary>
    /// The mixed field types make order matter: reading a bool where an int32 was written would
    /// shift every later field.
    /// </summary>
    public override void WriteImpl(RudpBuffer buffer)
    {
        MessageUtil.WriteInt32(buffer, Uid); 
        MessageUtil.WriteBool(buffer, Unlocked); 
        MessageUtil.WriteBool(buffer, Claimed); 
        MessageUtil.WriteInt32(buffer, CompleteNum); 
    }
    
    public override void ReadImpl(RudpBuffer buffer)
    {
        this.Uid  = MessageUtil.ReadInt32(buffer); 
        this.Unlocked  = MessageUtil.ReadBool(buffer); 
        this.Claimed  = MessageUtil.ReadBool(buffer); 
        this.CompleteNum  = MessageUtil.ReadInt32(buffer); 
    }

    public override bool Equals(object obj)
    {
        var _o = obj as AchievementMacro;
        if (_o == null ) {
            return false;
        }
        var _b = new EqualsBuilder();
        return _b.IsEquals;
    }
    public override int GetHashCode()
    {
        var _h = new HashCodeBuilder();
        return _h.HashCode;
    }
    /// <summary>
    /// Example output: AchievementMacro [Uid = 5, Unlocked = True, Claimed = False, CompleteNum =
    /// 2].
    /// </summary>
    public override string ToString()
    {
        var _b = new StringBuilder();
        _b.Append("AchievementMacro [");
        _b.Append("Uid = ").Append(Uid);
        _b.Append(", ");
        _b.Append("Unlocked = ").Append(Unlocked);
        _b.Append(", ");
        _b.Append("Claimed = ").Append(Claimed);
        _b.Append(", ");
        _b.Append("CompleteNum = ").Append(CompleteNum);
        _b.Append("]");
        return _b.ToString();
    }


}
}

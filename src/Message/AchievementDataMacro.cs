/*
 * Carries eight achievement counters as network macro type 126, serialised as eight 32-bit
 * integers. WriteImpl and ReadImpl use the same field order, which is the wire layout, so adding
 * or moving a field must change both in step. NewLocal rejects every type with an
 * ArgumentException, and ToString prints all counters as name = value pairs.
 */
using System;
using System.Text;
using Rudp;


/// <summary>
/// MACRO_ACHIEVEMENT_DATA
/// </summary>
namespace Message
{
public class AchievementDataMacro : AbstractMacro
{
    public AchievementDataMacro() {}
    
    /// <summary>
    /// The arguments map one to one onto the properties, in wire order.
    /// </summary>
    public AchievementDataMacro(int MpBattleWin, int CleanObstacles, int LootTotalGold, int LootTotalEnergy, int BringDownBase, int MpDefendSucess, int DonateCount, int WinFame)
    {
        this.MpBattleWin = MpBattleWin;
        this.CleanObstacles = CleanObstacles;
        this.LootTotalGold = LootTotalGold;
        this.LootTotalEnergy = LootTotalEnergy;
        this.BringDownBase = BringDownBase;
        this.MpDefendSucess = MpDefendSucess;
        this.DonateCount = DonateCount;
        this.WinFame = WinFame;
    }
    
    
    public int MpBattleWin { get; set; }
    public int CleanObstacles { get; set; }
    public int LootTotalGold { get; set; }
    public int LootTotalEnergy { get; set; }
    public int BringDownBase { get; set; }
    public int MpDefendSucess { get; set; }
    public int DonateCount { get; set; }
    public int WinFame { get; set; }

    /// <summary>
    /// 126 is the type number this macro reports; AchievementMacro reports 127.
    /// </summary>
    public override short MacroType { get { return 126; } }
    protected override AbstractMacro NewLocal(short type) { throw new ArgumentException("local " + type + "'s class does not exist"); }
    public override void WriteImpl(RudpBuffer buffer)
    {
        MessageUtil.WriteInt32(buffer, MpBattleWin); 
        MessageUtil.WriteInt32(buffer, CleanObstacles); 
        MessageUtil.WriteInt32(buffer, LootTotalGold); 
        MessageUtil.WriteInt32(buffer, LootTotalEnergy); 
        MessageUtil.WriteInt32(buffer, BringDownBase); 
        MessageUtil.WriteInt32(buffer, MpDefendSucess); 
        MessageUtil.WriteInt32(buffer, DonateCount); 
        MessageUtil.WriteInt32(buffer, WinFame); 
    }
    
    /// <summary>
    /// Reads must follow WriteImpl's order exactly. Because every field is an int, a swap would not
    /// fail but would put values into the wrong counters.
    /// </summary>
    public override void ReadImpl(RudpBuffer buffer)
    {
        this.MpBattleWin  = MessageUtil.ReadInt32(buffer); 
        this.CleanObstacles  = MessageUtil.ReadInt32(buffer); 
        this.LootTotalGold  = MessageUtil.ReadInt32(buffer); 
        this.LootTotalEnergy  = MessageUtil.ReadInt32(buffer); 
        this.BringDownBase  = MessageUtil.ReadInt32(buffer); 
        this.MpDefendSucess  = MessageUtil.ReadInt32(buffer); 
        this.DonateCount  = MessageUtil.ReadInt32(buffer); 
        this.WinFame  = MessageUtil.ReadInt32(buffer); 
    }

    public override bool Equals(object obj)
    {
        var _o = obj as AchievementDataMacro;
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
    /// Example output: AchievementDataMacro [MpBattleWin = 3, CleanObstacles = 0, ... , WinFame =
    /// 12].
    /// </summary>
    public override string ToString()
    {
        var _b = new StringBuilder();
        _b.Append("AchievementDataMacro [");
        _b.Append("MpBattleWin = ").Append(MpBattleWin);
        _b.Append(", ");
        _b.Append("CleanObstacles = ").Append(CleanObstacles);
        _b.Append(", ");
        _b.Append("LootTotalGold = ").Append(LootTotalGold);
        _b.Append(", ");
        _b.Append("LootTotalEnergy = ").Append(LootTotalEnergy);
        _b.Append(", ");
        _b.Append("BringDownBase = ").Append(BringDownBase);
        _b.Append(", ");
        _b.Append("MpDefendSucess = ").Append(MpDefendSucess);
        _b.Append(", ");
        _b.Append("DonateCount = ").Append(DonateCount);
        _b.Append(", ");
        _b.Append("WinFame = ").Append(WinFame);
        _b.Append("]");
        return _b.ToString();
    }


}
}

using AutoGenerate.Type;

/**
   * 英雄详细资料表，通过次表规定的"标准"数据，显示出玩家的英雄，英雄是玩家独有的。
*/
class HeroDetailForm
{
    /// <summary>
    /// Level.
    /// </summary>
    public int level;//等级
    /// <summary>
    /// Hit points.
    /// </summary>
    public float hp;//血量
}

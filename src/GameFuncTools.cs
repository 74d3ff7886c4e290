using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

/// <summary>
/// Game formulas: the crystal price of time, resources, soul and hero experience, and how much of
/// a building's stored resource an attacker can loot.
/// </summary>
public static class GameFuncTools
{
    //时间加速: 分钟 -> 水晶, 分段线性 (1分钟1个, 1小时20个, 1天260个, 1周1000个)
    private static readonly int[] TimeMinutes = { 0, 1, 60, 1440, 10080 };
    private static readonly int[] TimeCrystals = { 0, 1, 20, 260, 1000 };

    //经验: 每个水晶可购买的经验
    private const float ExpPerCrystal = 10f;

    public static int GetCrystalByTime(int minutes)
    {
        if (minutes <= 0)
        {
            return 0;
        }
        for (int i = 1; i < TimeMinutes.Length; i++)
        {
            if (minutes <= TimeMinutes[i])
            {
                float t = (float)(minutes - TimeMinutes[i - 1]) / (TimeMinutes[i] - TimeMinutes[i - 1]);
                return Mathf.CeilToInt(Mathf.Lerp(TimeCrystals[i - 1], TimeCrystals[i], t));
            }
        }
        // Beyond a week the last rate goes on.
        int last = TimeMinutes.Length - 1;
        float rate = (float)(TimeCrystals[last] - TimeCrystals[last - 1]) / (TimeMinutes[last] - TimeMinutes[last - 1]);
        return Mathf.CeilToInt(TimeCrystals[last] + (minutes - TimeMinutes[last]) * rate);
    }

    /// <summary>
    /// Gold and mana share one exchange rule.
    /// </summary>
    public static int GetCrystalByResource(int amount)
    {
        return GetCrystalByRule(TokenExchangeType.Gold, amount);
    }

    public static int GetCrystalBySoul(int amount)
    {
        return GetCrystalByRule(TokenExchangeType.Soul, amount);
    }

    public static int GetCrystalByExp(int exp)
    {
        return exp <= 0 ? 0 : Mathf.CeilToInt(exp / ExpPerCrystal);
    }

    /// <summary>
    /// The first CoefThreshold units cost CoefInitial crystals each, every further block of
    /// CoefThreshold units costs CoefDelta more (or less) a unit; at least one crystal is asked.
    /// </summary>
    private static int GetCrystalByRule(TokenExchangeType type, int amount)
    {
        if (amount <= 0)
        {
            return 0;
        }
        TokenExchangeRulesProperty rule = CharacterDefineData.Instance.Manager.TokenExchangeRulesPropertyData.GetPropertyByKeyName(type);
        if (rule == null)
        {
            DebugLog.LogError("no exchange rule for " + type);
            return amount;
        }
        float crystal = 0;
        float coef = rule.CoefInitial;
        int remaining = amount;
        int block = rule.CoefThreshold > 0 ? Mathf.CeilToInt(rule.CoefThreshold) : amount;
        while (remaining > 0)
        {
            int count = Mathf.Min(block, remaining);
            crystal += count * coef;
            remaining -= count;
            coef = Mathf.Max(0, coef + rule.CoefDelta);
        }
        return Mathf.Max(1, Mathf.CeilToInt(crystal));
    }

    /// <summary>
    /// The lootable part of a stored amount: the building type's share, capped by its ceiling, times
    /// the multiplier for the difference between the two town halls' levels. Without rows the whole
    /// amount is lootable.
    /// </summary>
    public static int GetLootResource(BuildingType buildingType, int amount, int baseDiffLv)
    {
        float loot = amount;
        LootCoefProperty coef = CharacterDefineData.Instance.Manager.LootCoefPropertyData.GetPropertyByKeyName(buildingType);
        if (coef != null)
        {
            loot = amount * coef.PercentagePreserve;
            if (coef.ResourceCeiling > 0)
            {
                loot = Mathf.Min(loot, coef.ResourceCeiling);
            }
        }
        LootMapMultiplierProperty multiplier = CharacterDefineData.Instance.Manager.LootMapMultiplierPropertyData.LootMapMultiplierPropertyList
            .Find(item => item.DiffBaseLV == baseDiffLv);
        if (multiplier != null)
        {
            loot *= multiplier.Multiplier;
        }
        return Mathf.FloorToInt(loot);
    }
}

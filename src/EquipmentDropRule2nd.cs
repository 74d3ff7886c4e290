using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;

/// <summary>
/// The gamble's equipment roll: among the equipment a hero of the level may use, one is drawn by
/// its weight, and luck raises the weight of the better qualities. The piece gets its table stats
/// scaled by its quality.
/// </summary>
public class EquipmentDropRule2nd
{
    private static EquipmentDropRule2nd _instance;

    public static EquipmentDropRule2nd Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new EquipmentDropRule2nd();
            }
            return _instance;
        }
    }

    private readonly List<EquipProperty> _equipList = new List<EquipProperty>();

    private EquipmentDropRule2nd()
    {
    }

    public void Init()
    {
        _equipList.Clear();
        _equipList.AddRange(CharacterDefineData.Instance.Manager.EquipPropertyData.EquipPropertyList);
    }

    public void Clean()
    {
        _equipList.Clear();
    }

    /// <summary>
    /// Luck adds a percent of weight for each quality step above the lowest, e.g. luck 50 makes
    /// a quality 3 piece weigh twice its table weight. Names in excludeNames are not drawn. Null
    /// when nothing fits the level.
    /// </summary>
    public EquipmentInfo getNextDrop(int heroLevel, float luck, List<int> excludeNames)
    {
        if (_equipList.Count == 0)
        {
            Init();
        }

        List<EquipProperty> candidates = new List<EquipProperty>();
        List<float> weights = new List<float>();
        float total = 0f;
        foreach (EquipProperty equip in _equipList)
        {
            if (equip.RequiredLevel > heroLevel || equip.Weight <= 0)
            {
                continue;
            }
            if (excludeNames != null && excludeNames.Contains((int)equip.EquipName))
            {
                continue;
            }
            float weight = equip.Weight * (1f + luck * 0.01f * (equip.Quality > 1 ? equip.Quality - 1 : 0));
            candidates.Add(equip);
            weights.Add(weight);
            total += weight;
        }
        if (candidates.Count == 0)
        {
            return null;
        }

        float roll = UnityEngine.Random.value * total;
        int picked = candidates.Count - 1;
        for (int i = 0; i < candidates.Count; i++)
        {
            roll -= weights[i];
            if (roll < 0f)
            {
                picked = i;
                break;
            }
        }
        return CreateEquipment(candidates[picked]);
    }

    private static EquipmentInfo CreateEquipment(EquipProperty property)
    {
        EquipmentInfo info = new EquipmentInfo();
        info.FillByName((int)property.EquipName);

        EquipQualitySetting quality = CharacterDefineData.Instance.Manager.EquipQualitySettingData.GetPropertyByKeyName(property.Quality);
        float xHeroLife = quality != null ? quality.xHeroLife : 1f;
        float xHeroLifeP = quality != null ? quality.xHeroLifeP : 1f;
        float xHeroDps = quality != null ? quality.xHeroDps : 1f;
        float xHeroDpsP = quality != null ? quality.xHeroDpsP : 1f;
        float xTroopLife = quality != null ? quality.xTroopLife : 1f;
        float xTroopLifeP = quality != null ? quality.xTroopLifeP : 1f;
        float xTroopDps = quality != null ? quality.xTroopDps : 1f;
        float xTroopDpsP = quality != null ? quality.xTroopDpsP : 1f;

        info.HeroLife = property.HeroLife * xHeroLife;
        info.HeroLifePercent = property.HeroLifeP * xHeroLifeP;
        info.HeroDps = property.HeroDps * xHeroDps;
        info.HeroDpsPercent = property.HeroDpsP * xHeroDpsP;
        info.TroopLife = property.TroopLife * xTroopLife;
        info.TroopLifePercent = property.TroopLifeP * xTroopLifeP;
        info.TroopDps = property.TroopDps * xTroopDps;
        info.TroopDpsPercent = property.TroopDpsP * xTroopDpsP;
        // The luck bonus is drawn within the table's range.
        if (property.AddLuck != null && property.AddLuck.Length > 0)
        {
            int max = property.AddLuck.Length > 1 ? property.AddLuck[1] : property.AddLuck[0];
            info.AddLuck = UnityEngine.Random.Range(property.AddLuck[0], max + 1);
        }
        return info;
    }
}

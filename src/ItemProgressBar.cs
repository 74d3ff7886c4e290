using UnityEngine;

/// <summary>
/// A bar with an optional title, icon and value text: hit points over units and buildings, time
/// left over upgrades and training, resources in the top bar, attribute rows in the info lists.
/// </summary>
[AddComponentMenu("UI/Items/ItemProgressBar")]
public class ItemProgressBar : ItemBase
{
    public enum ProgressType
    {
        Common,
        HP,
        Money,
        Time,
    }

    public enum TextSuffixFormat
    {
        Empty,          // 不显示数值
        Current,        // 当前值
        MaxCurrent,     // 当前值/最大值
        CurrentMaxCalcOnly, // 显示当前值, 最大值只用来算比例
    }

    public UILabel title;
    public UISprite icon;
    public UISlider processBar;     // 当前值
    public UISlider plusBar;        // 增加值(FillData2)
    public UILabel description;     // 数值文本

    /// <summary>
    /// The value as text for its kind: time as days/hours/minutes/seconds, money and hit points as
    /// whole numbers, anything else with at most one decimal.
    /// </summary>
    public static string ValueStrByType(float value, ProgressType type)
    {
        switch (type)
        {
            case ProgressType.Time:
                return TimerManager.SecondFormatToString((long)Mathf.Ceil(value));
            case ProgressType.Money:
            case ProgressType.HP:
                return ((long)Mathf.Ceil(value)).ToString();
            default:
                return value.ToString("0.#");
        }
    }

    public void FillData(string text, string iconName, float maxValue, float curValue,
        ProgressType type = ProgressType.Common, TextSuffixFormat suffix = TextSuffixFormat.Current, bool bShowText = false)
    {
        FillData2(text, iconName, maxValue, curValue, 0, type, suffix, bShowText);
    }

    /// <summary>
    /// plusValue is shown by the second bar on top of curValue; the text carries it in green when
    /// positive and red when negative.
    /// </summary>
    public void FillData2(string text, string iconName, float maxValue, float curValue, float plusValue,
        ProgressType type = ProgressType.Common, TextSuffixFormat suffix = TextSuffixFormat.Current, bool bShowText = false)
    {
        if (title != null)
        {
            title.text = text;
        }

        if (icon != null)
        {
            // A null icon keeps the prefab's own sprite.
            if (!string.IsNullOrEmpty(iconName))
            {
                icon.spriteName = iconName;
            }
        }

        float rate = maxValue > 0 ? Mathf.Clamp01(curValue / maxValue) : 0;
        if (processBar != null)
        {
            processBar.sliderValue = rate;
        }
        if (plusBar != null)
        {
            plusBar.sliderValue = maxValue > 0 ? Mathf.Clamp01((curValue + plusValue) / maxValue) : 0;
        }

        if (description == null)
        {
            return;
        }

        string plus = string.Empty;
        if (plusValue > 0)
        {
            plus = "[aaff30]+" + ValueStrByType(plusValue, type) + "[-]";
        }
        else if (plusValue < 0)
        {
            plus = "[ff2325]" + ValueStrByType(plusValue, type) + "[-]";
        }

        switch (suffix)
        {
            case TextSuffixFormat.Empty:
                description.text = string.Empty;
                break;
            case TextSuffixFormat.MaxCurrent:
                description.text = ValueStrByType(curValue, type) + plus + "/" + ValueStrByType(maxValue, type);
                break;
            default:
                description.text = ValueStrByType(curValue, type) + plus;
                break;
        }
        NGUITools.SetActive(description.gameObject, bShowText || suffix != TextSuffixFormat.Empty);
    }
}

/*
 * Holds shared UI constants and small conversions: fixed item and font colors, a table of label
 * styles built from them, helpers that turn millisecond counts into DateTime values against a
 * fixed start date, and a helper that packs a BitArray into bytes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LeFontStyle
{
    public Color FontColor;
    public UILabel.Effect Effect;
    public Color EffectColor;

    public override string ToString()
    {
        return string.Format("effect:{0}, fontcolor:{1}, effectcolor:{2}", Effect, FontColor, EffectColor);
    }
}

public class Toolkit
{
    public static Color ColorItemBackgroundWood = new Color(0.7921569f, 0.6156863f, 0.49411765f, 1);
    public static Color ColorItemBackgroundGrey = new Color(0.6431373f, 0.6431373f, 0.6431373f, 1);
    public static Color ColorItemBackgroundGreen = new Color(0.7176471f, 0.89411765f, 0.54509807f, 1);
    public static Color ColorItemLightWood = new Color(1, 0.827451f, 0.5411765f, 1);
    public static Color ColorItemLightGrey = new Color(0.6431373f, 0.6431373f, 0.6431373f, 1);
    public static Color ColorItemLightGreen = new Color(0.87058824f, 0.9411765f, 0.50980395f, 1);

    public static Color OutlineColorWhite = new Color(0.20392157f, 0.09803922f, 0.09803922f, 1);
    public static Color FontColorWhite = new Color(1, 0.9647059f, 0.8901961f, 1);
    public static Color FontColorWood = new Color(0.3529412f, 0.18431373f, 0.09019608f, 1);

    /// <summary>
    /// Each style is a single shared instance, so changing one affects every user of it. The Normal
    /// entry leaves Effect at its default value.
    /// </summary>
    public static Dictionary<LeFontStyleDefine, LeFontStyle> LeFontStyleSet = new Dictionary<LeFontStyleDefine, LeFontStyle>()
    {
        {LeFontStyleDefine.OutlineWhite, new LeFontStyle(){FontColor=FontColorWhite, EffectColor=OutlineColorWhite, Effect=UILabel.Effect.Outline}},
        {LeFontStyleDefine.Normal, new LeFontStyle(){FontColor=FontColorWood, EffectColor=Color.white}},
    };

    /// <summary>
    /// Because ms is an int, the result can lie at most about 24.8 days after the start date.
    /// </summary>
    public static DateTime GetDataTimeFromMS(int ms)
    {
        return new DateTime(1900, 1, 1).AddMilliseconds(ms);
    }

    public static long GetMsFromTodayDateTime()
    {
        var dt2 = new DateTime(1900, 1, 1);
        return (long)(DateTime.Today - dt2).TotalMilliseconds;
    }

    /// <summary>
    /// CopyTo packs 8 bits per byte, lowest bit first. The array has Length / 8 + 1 bytes, so 10
    /// bits give 2 bytes.
    /// </summary>
    public static byte[] BitArrayToByteArray(System.Collections.BitArray bits)
    {
        byte[] bytes = new byte[bits.Length / 8 + 1];

        bits.CopyTo(bytes, 0);
        return bytes;
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flying texts: a screen hint in the middle of the UI (messages, refusals) and a text thrown up
/// from a point of the world (damage, healing, collected resources). Each is made from its
/// prefab's label, rises and is removed after its time.
/// </summary>
public class LeTextAnimatorManager
{
    public static readonly Color Red = new Color(1f, 0.22f, 0.22f);

    private const float ScreenTime = 1.5f;
    private const float ScreenRise = 60f;
    private const float WorldTime = 1.0f;
    private const float WorldRise = 3f;
    private const float WorldSpread = 1f;

    //正在显示的屏幕提示
    private static readonly List<KeyValuePair<string, GameObject>> ScreenEffects = new List<KeyValuePair<string, GameObject>>();

    /// <summary>
    /// unique keeps a hint from showing twice while the same text is still up; offsetY moves it up
    /// by that part of the screen's height.
    /// </summary>
    public static void ThrowScreenEffect(string prefabPath, string text, Color color, bool unique = false, float offsetY = 0f)
    {
        ScreenEffects.RemoveAll(item => item.Value == null);
        if (unique && ScreenEffects.Exists(item => item.Key == text))
        {
            return;
        }
        GameObject go = Create(prefabPath, text, color);
        if (go == null)
        {
            return;
        }
        Camera uiCamera = UIManager.Instance.uiCamera;
        if (uiCamera != null)
        {
            go.transform.parent = uiCamera.transform;
            go.transform.position = uiCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f + offsetY, 0));
        }
        go.transform.localScale = Vector3.one;
        Vector3 start = go.transform.localPosition;
        start.z = -200;
        go.transform.localPosition = start;
        Rise(go, start, start + new Vector3(0, ScreenRise, 0), ScreenTime);
        ScreenEffects.Add(new KeyValuePair<string, GameObject>(text, go));
    }

    /// <summary>
    /// scale lets the text grow as it rises; spread starts it a little beside the point, so
    /// quick hits do not cover each other.
    /// </summary>
    public static void ThrowEffect(string prefabPath, string text, Vector3 position, Color color, bool scale = true, bool spread = true)
    {
        GameObject go = Create(prefabPath, text, color);
        if (go == null)
        {
            return;
        }
        if (Level.Instance != null)
        {
            Level.Instance.AttachGameUI(go.transform);
        }
        if (spread)
        {
            position += new Vector3(Random.Range(-WorldSpread, WorldSpread), 0, 0);
        }
        go.transform.position = position;
        Vector3 start = go.transform.localPosition;
        Rise(go, start, start + Vector3.up * WorldRise, WorldTime);
        if (scale)
        {
            TweenScale tweenScale = UITweener.Begin<TweenScale>(go, WorldTime * 0.3f);
            tweenScale.from = go.transform.localScale * 0.5f;
            tweenScale.to = go.transform.localScale;
        }
    }

    private static GameObject Create(string prefabPath, string text, Color color)
    {
        GameObject prefab = Resources.Load(prefabPath) as GameObject;
        if (prefab == null)
        {
            DebugLog.LogWarning("text effect not found: " + prefabPath);
            return null;
        }
        GameObject go = Object.Instantiate(prefab) as GameObject;
        UILabel label = go.GetComponentInChildren<UILabel>();
        if (label == null)
        {
            label = go.GetComponent<UILabel>();
        }
        if (label != null)
        {
            label.text = text;
            label.color = color;
        }
        return go;
    }

    private static void Rise(GameObject go, Vector3 from, Vector3 to, float time)
    {
        TweenPosition tween = UITweener.Begin<TweenPosition>(go, time);
        tween.from = from;
        tween.to = to;
        Object.Destroy(go, time);
    }
}

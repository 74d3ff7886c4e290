/*
 * Base for layout adjusters. Init runs once, guarded by _hasInited, and StartAdjust triggers it
 * lazily; subclasses extend both. Static helpers answer device and aspect-ratio checks.
 */
using UnityEngine;


public class ItemAdjusterBase : MonoBehaviour
{
    protected const int StandardWidth = 960;
    protected const int StandardHeight = 640;
    
    protected bool _hasInited = false;
    
    protected virtual void Init()
    {
        if (_hasInited)
        {
            return;
        }

        _hasInited = true;
    }

    public virtual void StartAdjust()
    {
        if (!_hasInited)
        {
            Init();
        }
    }

    public static bool IsIPad()
    {
        // Returns false in every case, because IsPadOnWindows returns a constant false.
        return IsPadOnWindows();
    }

    public static bool IsPadOnWindows()
    {
        return false;
    }

    public static bool Is3and2Resolution() 
    {
        // True only within 0.01 of 3:2. For example, 960x640 gives 1.5 (true) and 1136x640 gives
        // 1.775 (false).
        return System.Math.Abs((float)(Screen.width) / (float)(Screen.height) - 1.5f) < 0.01f;
    }
}

public class ItemOffsetAdjuster : ItemAdjusterBase
{
    Vector3 _oldPosition;

    protected override void Init()
    {
        base.Init();
        _oldPosition = this.transform.localPosition;
    }

    /// <summary>
    /// Empty override, so neither Init nor the position capture runs from here.
    /// </summary>
    public override void StartAdjust()
    {
    }
}

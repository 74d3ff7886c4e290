/*
 * In Start, widens only the x scale by ScreenAdjustedWidth relative to 960 when the screen is
 * wider, otherwise keeps it. Pad ratios use 1.125 times the original instead.
 */
using UnityEngine;

public class ItemTransScaleAdjuster : ItemAdjusterBase
{
    Vector3 _oldScale;

    protected override void Init()
    {
        base.Init();
        _oldScale = this.transform.localScale;
    }

	// Use this for initialization
	void Start () 
	{
		Init();

        float _scaleH = ConfigManager.ScreenAdjustedWidth > StandardWidth ? ConfigManager.ScreenAdjustedWidth / StandardWidth : _oldScale.x;
        if (UIRoot.IsPadRatios)
        {
            _scaleH = _oldScale.x * 1.125f;//---960/640的时候
        }
		
        this.transform.localScale = new Vector3(_scaleH, _oldScale.y, _oldScale.z);
	}
}

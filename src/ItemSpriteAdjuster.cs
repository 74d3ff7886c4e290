/*
 * Captures the transform's starting local scale in Init; its StartAdjust override is empty.
 */
using UnityEngine;


public class ItemSpriteAdjuster : ItemAdjusterBase
{
    Vector3 _oldScale;

    protected override void Init()
    {
        base.Init();
        _oldScale = this.transform.localScale;
    }

    public override void StartAdjust()
    {
    }
}

// Stands in for NGUI 2.x's TweenColor: tweens the colour of the widget on its object.

using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    private UIWidget mWidget;

    public Color color
    {
        get
        {
            Cache();
            return mWidget != null ? mWidget.color : Color.black;
        }
        set
        {
            Cache();
            if (mWidget != null)
            {
                mWidget.color = value;
            }
        }
    }

    private void Cache()
    {
        if (mWidget == null)
        {
            mWidget = NGUITools.Find<UIWidget>(gameObject);
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        color = Color.Lerp(from, to, factor);
    }
}

// Stands in for NGUI 2.x's TweenAlpha: tweens the alpha of the widget on its object, or else of the
// panel there.

using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private UIWidget mWidget;
    private UIPanel mPanel;

    public float alpha
    {
        get
        {
            Cache();
            if (mWidget != null)
            {
                return mWidget.alpha;
            }
            return mPanel != null ? mPanel.alpha : 0f;
        }
        set
        {
            Cache();
            if (mWidget != null)
            {
                mWidget.alpha = value;
            }
            else if (mPanel != null)
            {
                mPanel.alpha = value;
            }
        }
    }

    private void Cache()
    {
        if (mWidget == null && mPanel == null)
        {
            mWidget = NGUITools.Find<UIWidget>(gameObject);
            if (mWidget == null)
            {
                mPanel = NGUITools.Find<UIPanel>(gameObject);
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        alpha = Mathf.Lerp(from, to, factor);
    }
}

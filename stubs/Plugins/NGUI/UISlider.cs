// Stands in for NGUI 2.x's UISlider: a bar whose foreground is scaled along its direction to show a
// value between 0 and 1 (in numberOfSteps steps when set). It keeps its value; the foreground's full
// size is its scale when the slider first works.

using UnityEngine;

public class UISlider : MonoBehaviour
{
    public enum Direction
    {
        Horizontal,
        Vertical,
    }

    public Transform foreground;
    public Direction direction = Direction.Horizontal;
    public int numberOfSteps = 0;
    [SerializeField]
    private float rawValue = 1f;

    private Vector3 mFullSize = Vector3.zero;
    private bool mInitDone = false;

    public float sliderValue
    {
        get
        {
            float val = rawValue;
            if (numberOfSteps > 1)
            {
                val = Mathf.Round(val * (numberOfSteps - 1)) / (numberOfSteps - 1);
            }
            return val;
        }
        set
        {
            Init();
            rawValue = Mathf.Clamp01(value);
            UpdateForeground();
        }
    }

    private void Init()
    {
        if (!mInitDone && foreground != null)
        {
            mInitDone = true;
            mFullSize = foreground.localScale;
        }
    }

    private void UpdateForeground()
    {
        if (foreground == null)
        {
            return;
        }

        Vector3 scale = mFullSize;
        if (direction == Direction.Horizontal)
        {
            scale.x = mFullSize.x * sliderValue;
        }
        else
        {
            scale.y = mFullSize.y * sliderValue;
        }
        foreground.localScale = scale;
    }
}

using UnityEngine;

/// <summary>
/// Counts the number shown by the label on the same object from one value to another, one step
/// a frame, then calls the finish delegate.
/// </summary>
[AddComponentMenu("UI/LableNumAnim")]
public class LableNumAnim : MonoBehaviour
{
    private UILabel _label;
    private int _from;
    private int _to;
    private int _frames;
    private int _frame;
    private bool _playing;
    private ItemButton.OnButtonIdxPressedDelegate _onFinished;

    /// <summary>
    /// frames is how many frames the count takes; the label shows to at the last one.
    /// </summary>
    public void SetAnimation(int from, int to, int frames, ItemButton.OnButtonIdxPressedDelegate onFinished = null)
    {
        _label = GetComponent<UILabel>();
        _from = from;
        _to = to;
        _frames = Mathf.Max(frames, 1);
        _frame = 0;
        _onFinished = onFinished;
        _playing = true;
        ShowValue(from);
    }

    void Update()
    {
        if (!_playing)
        {
            return;
        }
        _frame++;
        if (_frame >= _frames)
        {
            _playing = false;
            ShowValue(_to);
            if (_onFinished != null)
            {
                _onFinished(0);
            }
            return;
        }
        ShowValue(_from + (int)((long)(_to - _from) * _frame / _frames));
    }

    private void ShowValue(int value)
    {
        if (_label != null)
        {
            _label.text = value.ToString();
        }
    }
}

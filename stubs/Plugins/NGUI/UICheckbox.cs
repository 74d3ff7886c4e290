// Stands in for NGUI 2.x's UICheckbox: an on/off toggle that shows its check sprite only when on.
// A click toggles it; among the checkboxes under radioButtonRoot only one is on at a time.

using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    public UISprite checkSprite;
    public bool startsChecked = true;
    public Transform radioButtonRoot;
    public bool optionCanBeNone = false;

    private bool mChecked = true;
    private bool mStarted = false;

    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            if (radioButtonRoot == null || value || optionCanBeNone || !mStarted)
            {
                Set(value);
            }
        }
    }

    private void Awake()
    {
        mChecked = startsChecked;
    }

    private void Start()
    {
        mStarted = true;
        Set(mChecked, true);
    }

    private void OnClick()
    {
        if (enabled)
        {
            isChecked = !isChecked;
        }
    }

    private void Set(bool state, bool force = false)
    {
        if (!mStarted)
        {
            mChecked = state;
            startsChecked = state;
            ShowCheck();
            return;
        }
        if (mChecked == state && !force)
        {
            return;
        }

        if (radioButtonRoot != null && state)
        {
            UICheckbox[] boxes = radioButtonRoot.GetComponentsInChildren<UICheckbox>(true);
            foreach (UICheckbox box in boxes)
            {
                if (box != this && box.radioButtonRoot == radioButtonRoot)
                {
                    box.Set(false);
                }
            }
        }

        // Unlike NGUI, which tweens the check sprite's alpha and tells onStateChange and the
        // eventReceiver of the change, this stub sets the alpha at once and tells no listener.
        mChecked = state;
        ShowCheck();
    }

    private void ShowCheck()
    {
        if (checkSprite != null)
        {
            checkSprite.alpha = mChecked ? 1f : 0f;
        }
    }
}

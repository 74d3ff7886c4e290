// Stands in for NGUI 2.x's UIInput: a text field shown through a label. It keeps its text; while it
// has the focus its label shows the text followed by the caret character. Typed text arrives as
// OnInput (see UICamera.Type): a backspace deletes, Enter submits, which sends `functionName` with
// the text to `eventReceiver` (its own object when unset) and gives up the focus.

using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public int maxChars = 0;
    public string caratChar = "|";
    public GameObject eventReceiver;
    public string functionName = "OnSubmit";

    private string mText = "";
    private string mDefaultText = "";
    private bool mDoInit = true;

    public bool selected
    {
        get { return UICamera.selectedObject == gameObject; }
    }

    public string text
    {
        get
        {
            Init();
            return mText;
        }
        set
        {
            Init();
            mText = value ?? "";
            UpdateLabel(selected);
        }
    }

    private void Init()
    {
        if (mDoInit)
        {
            mDoInit = false;
            if (label == null)
            {
                label = GetComponentInChildren<UILabel>();
            }
            if (label != null)
            {
                // The label's starting text is the hint shown while the field is empty.
                mDefaultText = label.text;
            }
        }
    }

    private void UpdateLabel(bool isSelected)
    {
        if (label != null)
        {
            string shown = string.IsNullOrEmpty(mText) && !isSelected ? mDefaultText : mText;
            label.text = isSelected ? shown + caratChar : shown;
        }
    }

    private void OnSelect(bool isSelected)
    {
        Init();
        UpdateLabel(isSelected);
    }

    private void OnInput(string input)
    {
        Init();
        if (!selected || !enabled)
        {
            return;
        }

        foreach (char c in input)
        {
            if (c == '\b')
            {
                if (mText.Length > 0)
                {
                    mText = mText.Substring(0, mText.Length - 1);
                }
            }
            else if (c == '\r' || c == '\n')
            {
                UpdateLabel(true);
                Submit();
                return;
            }
            else if (c >= ' ' && (maxChars <= 0 || mText.Length < maxChars))
            {
                mText += c;
            }
        }
        UpdateLabel(true);
    }

    private void Submit()
    {
        GameObject receiver = eventReceiver != null ? eventReceiver : gameObject;
        receiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
        UICamera.selectedObject = null;
    }
}

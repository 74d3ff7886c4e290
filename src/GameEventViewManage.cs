/*
 * Instance finds a component already in the scene or makes a new GameObject for it, and Awake
 * fills any unset field from Resources under ui/Event/, each loaded prefab copied and hidden under
 * this object. ShowDialog stores the dialog and an index; the dialog button's callback,
 * OnDialogClick, moves the index on and, after the last text, calls EventManage.OnDialogFinish.
 * ShowArrow moves the first view arrow under the target button and HideArrow brings it back.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

/// <summary>
/// The tutorial's pieces of UI: the guide's dialog (her head, one text after another), the tip text
/// and the arrows that point at a button (ArrowViewTypes, in the UI) or at a place of the map
/// (ArrowSceneTypes). A scene without one gets one made from the Event prefabs.
/// </summary>
public class GameEventViewManage : MonoBehaviour
{
    /// <summary>
    /// Prefab names (WomenHead, ArrowView, ArrowScene, Dialog) are appended to this prefix.
    /// </summary>
    private const string PrefabPath = "ui/Event/";

    private static GameEventViewManage _instance;

    public static GameEventViewManage Instance
    {
        get
        {
            if (_instance == null)
            {
                // Runs only when Awake has not yet set _instance; a newly added component runs
                // Awake, which sets _instance to itself again.
                _instance = FindObjectOfType(typeof(GameEventViewManage)) as GameEventViewManage;
                if (_instance == null)
                {
                    _instance = new GameObject("__GameEventViewManage").AddComponent<GameEventViewManage>();
                }
            }
            return _instance;
        }
    }

    //引导员头像
    public GameObject WomenHeadPrefab;
    public GameObject[] ArrowViewTypes;
    public GameObject[] ArrowSceneTypes;

    //对话框
    public GameObject dialogRoot;
    public UILabel dialogText;
    public ItemButton dialogButton;
    //提示文字
    public UILabel tipText;

    private GameEventEditorDialogAction _dialog;
    private int _dialogIdx;

    void Awake()
    {
        // Awake overwrites the field, so the instance woken last is the one returned.
        _instance = this;
        if (WomenHeadPrefab == null)
        {
            WomenHeadPrefab = Resources.Load(PrefabPath + "WomenHead") as GameObject;
        }
        if (ArrowViewTypes == null || ArrowViewTypes.Length == 0)
        {
            // Only one arrow is made, and ShowArrow only ever uses index 0.
            ArrowViewTypes = new[] { CreateHidden("ArrowView") };
        }
        if (ArrowSceneTypes == null || ArrowSceneTypes.Length == 0)
        {
            ArrowSceneTypes = new[] { CreateHidden("ArrowScene") };
        }
        if (dialogRoot == null)
        {
            dialogRoot = CreateHidden("Dialog");
            if (dialogRoot != null && UIManager.Instance.uiCamera != null)
            {
                // Placed under the UI camera; without a camera the dialog stays under this object.
                dialogRoot.transform.parent = UIManager.Instance.uiCamera.transform;
            }
        }
        if (dialogRoot != null)
        {
            if (dialogText == null)
            {
                dialogText = dialogRoot.GetComponentInChildren<UILabel>();
            }
            if (dialogButton == null)
            {
                dialogButton = dialogRoot.GetComponent<ItemButton>();
            }
        }
        if (dialogButton != null)
        {
            // Without a dialog button, clicks never advance the dialog.
            dialogButton.SetBtnCallback(0, OnDialogClick);
        }
    }

    void OnDestroy()
    {
        // Only the registered instance clears the field, so destroying a second copy does not drop
        // the live one.
        if (_instance == this)
        {
            _instance = null;
        }
    }

    public void ShowTipText(string text)
    {
        if (tipText != null)
        {
            tipText.text = text;
            tipText.gameObject.SetActive(true);
        }
    }

    public void HideTipText()
    {
        if (tipText != null)
        {
            tipText.gameObject.SetActive(false);
        }
        // Hiding the tip also hides the UI arrows.
        HideArrow();
    }

    /// <summary>
    /// Shows the dialog's first text; each click on it shows the next, and after the last the step
    /// is over.
    /// </summary>
    public void ShowDialog(GameEventEditorDialogAction dialog)
    {
        _dialog = dialog;
        _dialogIdx = 0;
        // With no root or no texts the step finishes at once instead of waiting for clicks that
        // cannot come.
        if (dialogRoot == null || dialog.DialogTextID == null || dialog.DialogTextID.Length == 0)
        {
            EventManage.Instance.OnDialogFinish();
            return;
        }
        dialogRoot.SetActive(true);
        ShowDialogText();
    }

    /// <summary>
    /// Points the UI arrow at the button the step waits for.
    /// </summary>
    public void ShowArrow(TipButtonType type)
    {
        // Hidden first, so at most one arrow shows and it is back under this object before moving.
        HideArrow();
        if (type == TipButtonType.None || EventState.Instance.GetIsNotShowArrow)
        {
            return;
        }
        EventButton button = EventButtonManage.Instance.GetEventButton(type);
        if (button == null || ArrowViewTypes.Length == 0 || ArrowViewTypes[0] == null)
        {
            return;
        }
        GameObject arrow = ArrowViewTypes[0];
        arrow.transform.parent = button.transform;
        arrow.transform.position = button.transform.position;
        // After matching the button's world position, the arrow is offset by -100 along its local
        // z.
        arrow.transform.localPosition += new Vector3(0, 0, -100);
        arrow.SetActive(true);
    }

    private void HideArrow()
    {
        // Only the view arrows are reset; ArrowSceneTypes are not touched here.
        foreach (GameObject arrow in ArrowViewTypes)
        {
            if (arrow != null)
            {
                // Moved back under this object so the arrow is not destroyed together with a
                // button it was attached to.
                arrow.transform.parent = transform;
                arrow.SetActive(false);
            }
        }
    }

    private void OnDialogClick(int idx)
    {
        if (_dialog == null)
        {
            return;
        }
        // With three texts: ShowDialog shows index 0, clicks raise it to 1 and 2, and the third
        // click makes it 3, which is not below 3, so the dialog closes.
        _dialogIdx++;
        if (_dialogIdx < _dialog.DialogTextID.Length)
        {
            ShowDialogText();
            return;
        }
        // Clearing the dialog makes later clicks do nothing.
        _dialog = null;
        dialogRoot.SetActive(false);
        EventManage.Instance.OnDialogFinish();
    }

    private void ShowDialogText()
    {
        if (dialogText != null)
        {
            dialogText.text = Localization.instance.Get(_dialog.DialogTextID[_dialogIdx]);
        }
    }

    private GameObject CreateHidden(string name)
    {
        // A missing prefab returns null, leaving the field null or an array holding null, which
        // the callers check.
        GameObject prefab = Resources.Load(PrefabPath + name) as GameObject;
        if (prefab == null)
        {
            return null;
        }
        GameObject go = Instantiate(prefab) as GameObject;
        go.transform.parent = transform;
        go.SetActive(false);
        return go;
    }
}

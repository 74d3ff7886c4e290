// Stands in for NGUI 2.x's UIPopupList: a drop-down choice among `items`. It keeps its selection and
// calls onSelectionChange when it changes (also showing it on textLabel). A click opens the list as a
// child object holding one clickable object per item, named after the item; pressing one selects it,
// and the list closes when an item is picked, the popup is clicked again or it loses the focus.

using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public delegate void OnSelectionChange(string item);

    /// <summary>
    /// One entry of the open list; pressing it picks its item.
    /// </summary>
    public class Item : MonoBehaviour
    {
        public UIPopupList list;
        public string item;

        private void OnPress(bool isPressed)
        {
            if (isPressed && list != null)
            {
                list.selection = item;
                list.Close();
            }
        }
    }

    public List<string> items = new List<string>();
    public UILabel textLabel;
    public bool isLocalized = false;
    public OnSelectionChange onSelectionChange;

    [SerializeField]
    private string mSelectedItem;

    private GameObject mChild;

    public string selection
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem != value)
            {
                mSelectedItem = value;
                if (textLabel != null)
                {
                    textLabel.text = isLocalized ? Localization.instance.Get(value) : value;
                }
                if (onSelectionChange != null)
                {
                    onSelectionChange(mSelectedItem);
                }
            }
        }
    }

    private void OnClick()
    {
        if (!enabled)
        {
            return;
        }
        if (mChild != null)
        {
            Close();
            return;
        }
        if (items.Count == 0)
        {
            return;
        }

        mChild = new GameObject("Drop-down List");
        mChild.transform.parent = transform;
        mChild.transform.localPosition = Vector3.zero;
        mChild.transform.localScale = Vector3.one;

        for (int i = 0; i < items.Count; ++i)
        {
            GameObject go = new GameObject(items[i]);
            go.transform.parent = mChild.transform;
            go.transform.localPosition = new Vector3(0f, -(i + 1), 0f);
            go.transform.localScale = Vector3.one;

            UILabel lbl = go.AddComponent<UILabel>();
            lbl.text = isLocalized ? Localization.instance.Get(items[i]) : items[i];
            NGUITools.AddWidgetCollider(go);

            Item entry = go.AddComponent<Item>();
            entry.list = this;
            entry.item = items[i];
        }
    }

    private void OnSelect(bool isSelected)
    {
        // Focus passing to one of the list's own entries does not close it.
        GameObject sel = UICamera.selectedObject;
        if (!isSelected && mChild != null && (sel == null || sel.transform.parent != mChild.transform))
        {
            Close();
        }
    }

    public void Close()
    {
        if (mChild != null)
        {
            Destroy(mChild);
            mChild = null;
        }
    }
}

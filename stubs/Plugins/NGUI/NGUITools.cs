// Stands in for NGUI 2.x's NGUITools: the helpers the game calls to show and hide objects, find a
// component up the hierarchy and fit a box collider to an object's widgets.

using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }

    /// <summary>
    /// True when the object is active in the hierarchy.
    /// </summary>
    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    /// <summary>
    /// The first T on go or on one of its parents, or null.
    /// </summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }

        Transform t = go.transform;
        while (t != null)
        {
            T comp = Find<T>(t.gameObject);
            if (comp != null)
            {
                return comp;
            }
            t = t.parent;
        }
        return null;
    }

    /// <summary>
    /// Adds a box collider (or reuses the one there) sized to the widgets under go, flat in z.
    /// </summary>
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        if (go == null)
        {
            return null;
        }

        BoxCollider box = Find<BoxCollider>(go);
        if (box == null)
        {
            box = go.AddComponent<BoxCollider>();
        }

        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform);
        box.center = b.center;
        box.size = new Vector3(b.size.x, b.size.y, 0f);
        return box;
    }

    /// <summary>
    /// The T already on go, or null; unlike GetComponent it never adds one to a placeholder object.
    /// </summary>
    internal static T Find<T>(GameObject go) where T : Component
    {
        T[] comps = go.GetComponents<T>();
        return comps.Length > 0 ? comps[0] : null;
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stacks the hints shown above a unit or building (bars, name, status, buttons): the shown ones
/// are placed one after the other from startPosition along dir, each taking its own height.
/// </summary>
public class TopHintManager
{
    private class Hint
    {
        public GameObject obj;
        public TopHintType type;
        public float height;
        public bool show;
    }

    private readonly List<Hint> _hints = new List<Hint>();

    public Vector3 startPosition;
    public Vector3 dir = Vector3.up;

    /// <summary>
    /// Just above the last shown hint: where a thrown text starts.
    /// </summary>
    public Vector3 TopPosition
    {
        get
        {
            float offset = 0;
            foreach (Hint hint in _hints)
            {
                if (hint.show)
                {
                    offset += hint.height;
                }
            }
            return startPosition + dir * offset;
        }
    }

    /// <summary>
    /// A new hint is hidden until Show is called for its type.
    /// </summary>
    public void Add(GameObject obj, TopHintType type, float height)
    {
        _hints.Add(new Hint { obj = obj, type = type, height = height, show = false });
    }

    public void Remove(GameObject obj)
    {
        _hints.RemoveAll(hint => hint.obj == obj);
        RePosition();
    }

    public void Sort()
    {
        // Stable, so hints of one type keep the order they were added in.
        List<Hint> sorted = new List<Hint>(_hints);
        _hints.Clear();
        for (TopHintType type = TopHintType.ProcessBar; type <= TopHintType.SkillFX; type++)
        {
            foreach (Hint hint in sorted)
            {
                if (hint.type == type)
                {
                    _hints.Add(hint);
                }
            }
        }
    }

    public void Show(TopHintType type)
    {
        SetShow(type, true);
    }

    public void Hide(TopHintType type)
    {
        SetShow(type, false);
        RePosition();
    }

    public void HideAll()
    {
        foreach (Hint hint in _hints)
        {
            SetShow(hint, false);
        }
    }

    public void RePosition()
    {
        float offset = 0;
        foreach (Hint hint in _hints)
        {
            if (!hint.show || hint.obj == null)
            {
                continue;
            }
            hint.obj.transform.position = startPosition + dir * offset;
            offset += hint.height;
        }
    }

    /// <summary>
    /// Destroys the hints still held; a caller that pools a hint removes it first.
    /// </summary>
    public void Clear()
    {
        foreach (Hint hint in _hints)
        {
            if (hint.obj != null)
            {
                Object.Destroy(hint.obj);
            }
        }
        _hints.Clear();
    }

    private void SetShow(TopHintType type, bool show)
    {
        foreach (Hint hint in _hints)
        {
            if (hint.type == type)
            {
                SetShow(hint, show);
            }
        }
    }

    private static void SetShow(Hint hint, bool show)
    {
        hint.show = show;
        if (hint.obj != null)
        {
            hint.obj.SetActiveRecursively(show);
        }
    }
}

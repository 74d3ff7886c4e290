// Stands in for NGUI 2.x's UIAtlas: a named set of sprite rectangles on one texture.
// With no art, an atlas answers a sprite name it lacks with a blank 64x64 placeholder sprite of that
// name (kept, so later look-ups give the same entry). A replacement atlas, when set, answers instead.

using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public class Sprite
    {
        public string name = "Unity Bug";
        public Rect outer = new Rect(0f, 0f, 1f, 1f);
    }

    [SerializeField]
    private List<Sprite> sprites = new List<Sprite>();
    [SerializeField]
    private UIAtlas mReplacement;

    private const float PlaceholderSize = 64f;

    public UIAtlas replacement
    {
        get { return mReplacement; }
        set
        {
            // An atlas never stands in for itself, directly or through a chain.
            UIAtlas rep = value;
            while (rep != null)
            {
                if (rep == this)
                {
                    return;
                }
                rep = rep.mReplacement;
            }
            mReplacement = value;
        }
    }

    public Sprite GetSprite(string name)
    {
        if (mReplacement != null)
        {
            return mReplacement.GetSprite(name);
        }
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        foreach (Sprite s in sprites)
        {
            if (s.name == name)
            {
                return s;
            }
        }

        Sprite placeholder = new Sprite();
        placeholder.name = name;
        placeholder.outer = new Rect(0f, 0f, PlaceholderSize, PlaceholderSize);
        sprites.Add(placeholder);
        return placeholder;
    }
}

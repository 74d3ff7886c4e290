// Stands in for NGUI 2.x's UISprite: a widget showing one sprite of an atlas.
// It keeps its atlas and sprite name; the sprite's rectangle comes from the atlas (blank placeholder
// sprites, since there is no art).

using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField]
    private UIAtlas mAtlas;
    [SerializeField]
    private string mSpriteName = "";

    private UIAtlas.Sprite mSprite;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set
        {
            if (mAtlas != value)
            {
                mAtlas = value;
                mSprite = null;
            }
        }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set
        {
            if (string.IsNullOrEmpty(value))
            {
                mSpriteName = "";
                mSprite = null;
            }
            else if (mSpriteName != value)
            {
                mSpriteName = value;
                mSprite = null;
            }
        }
    }

    /// <summary>
    /// The atlas entry of the current sprite name, or null without an atlas or a name.
    /// </summary>
    public UIAtlas.Sprite GetAtlasSprite()
    {
        if (mSprite == null && mAtlas != null && !string.IsNullOrEmpty(mSpriteName))
        {
            mSprite = mAtlas.GetSprite(mSpriteName);
        }
        return mSprite;
    }

    /// <summary>
    /// Looks the sprite up again; with force even when the name has not changed.
    /// </summary>
    public void UpdateUVs(bool force)
    {
        if (force)
        {
            mSprite = null;
        }
        GetAtlasSprite();
    }

    /// <summary>
    /// Scales the sprite to its size in the atlas, one unit a pixel.
    /// </summary>
    public override void MakePixelPerfect()
    {
        UIAtlas.Sprite sprite = GetAtlasSprite();
        if (sprite != null)
        {
            Vector3 scale = transform.localScale;
            scale.x = Mathf.RoundToInt(sprite.outer.width);
            scale.y = Mathf.RoundToInt(sprite.outer.height);
            scale.z = 1f;
            transform.localScale = scale;
        }
        base.MakePixelPerfect();
    }
}

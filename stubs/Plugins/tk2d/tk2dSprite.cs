// Stands in for tk2d's tk2dSprite: a sprite drawn as a quad. Nothing is drawn here: it keeps its sprite
// id, colour and scale, and with no art its quad is a blank one unit square centred on its transform,
// times the scale. Like tk2d it needs a renderer and adds one when missing.

using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    [SerializeField]
    private Color _color = Color.white;
    [SerializeField]
    private Vector3 _scale = Vector3.one;
    [SerializeField]
    private int _spriteId = 0;

    private Vector4 mCorners = new Vector4(-0.5f, 0.5f, 0.5f, -0.5f);

    protected virtual void Awake()
    {
        if (gameObject.GetComponents<Renderer>().Length == 0)
        {
            gameObject.AddComponent<MeshRenderer>();
        }
        RefreshGeometry();
    }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public Vector3 scale
    {
        get { return _scale; }
        set
        {
            _scale = value;
            RefreshGeometry();
        }
    }

    public int spriteId
    {
        get { return _spriteId; }
        set
        {
            _spriteId = value;
            RefreshGeometry();
        }
    }

    /// <summary>
    /// Whether the current sprite is stored turned in its atlas; blank sprites never are.
    /// </summary>
    public bool flipped
    {
        get { return false; }
    }

    /// <summary>
    /// Rebuilds the quad from the sprite and the scale.
    /// </summary>
    public void RefreshGeometry()
    {
        mCorners = new Vector4(-0.5f * _scale.x, 0.5f * _scale.x, 0.5f * _scale.y, -0.5f * _scale.y);
    }

    /// <summary>
    /// The quad's edges in local space: left x, right x, top y, bottom y.
    /// </summary>
    public Vector4 GetPositionCorner()
    {
        return mCorners;
    }
}

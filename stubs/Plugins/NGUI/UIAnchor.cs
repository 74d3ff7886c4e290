// Stands in for NGUI 2.x's UIAnchor: keeps its object at a side or corner of the UI camera's view.
// Refresh(camera) is this game's entry: it sets the camera and places the object at once.

using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    [System.NonSerialized]
    public Camera uiCamera = null;
    public Side side = Side.Center;
    public Vector2 relativeOffset = Vector2.zero;

    public void Refresh(Camera cam)
    {
        uiCamera = cam;
        Place();
    }

    private void Update()
    {
        Place();
    }

    private void Place()
    {
        if (uiCamera == null)
        {
            return;
        }

        Vector3 v = new Vector3(0.5f, 0.5f, 0f);
        if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft)
        {
            v.x = 0f;
        }
        else if (side == Side.BottomRight || side == Side.Right || side == Side.TopRight)
        {
            v.x = 1f;
        }
        if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight)
        {
            v.y = 0f;
        }
        else if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight)
        {
            v.y = 1f;
        }
        v.x += relativeOffset.x;
        v.y += relativeOffset.y;

        // The anchor keeps its own depth: only x and y follow the camera.
        Vector3 world = uiCamera.ViewportToWorldPoint(v);
        Vector3 pos = transform.position;
        transform.position = new Vector3(world.x, world.y, pos.z);
    }
}

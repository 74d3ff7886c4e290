// Stands in for the Unity engine: Camera, orthographic, on the 960x640 stand-in screen.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public int cullingMask = -1;
        public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        // The camera tagged MainCamera, else the first enabled camera of the scene.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in Scene.Objects)
                {
                    if (go.m_Destroyed || !go.activeInHierarchy) continue;
                    foreach (Component c in go.m_Components)
                    {
                        Camera camera = c as Camera;
                        if (camera == null || !camera.enabled) continue;
                        if (go.CompareTag("MainCamera")) return camera;
                        // Unity returns null when no enabled camera is tagged MainCamera and has
                        // no such fallback.
                        if (first == null) first = camera;
                    }
                }
                return first;
            }
        }

        // Unity 3 name of Camera.main.
        public static Camera mainCamera { get { return main; } }

        public float aspect { get { return pixelWidth / (float)pixelHeight; } }
        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight); } }
        public int pixelWidth { get { return (int)(rect.width * Screen.width); } }
        public int pixelHeight { get { return (int)(rect.height * Screen.height); } }

        // Half extents of the orthographic view.
        Vector2 HalfSize()
        {
            return new Vector2(orthographicSize * aspect, orthographicSize);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfSize();
            Vector3 local = new Vector3((position.x * 2f - 1f) * half.x, (position.y * 2f - 1f) * half.y, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfSize();
            return new Vector3((local.x / half.x + 1f) * 0.5f, (local.y / half.y + 1f) * 0.5f, local.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(position.x * r.width + r.x, position.y * r.height + r.y, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 viewport = ScreenToViewportPoint(position);
            viewport.z = nearClipPlane;
            return new Ray(ViewportToWorldPoint(viewport), transform.forward);
        }
    }
}

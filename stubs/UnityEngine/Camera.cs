// Stand-in for Unity's Camera: an orthographic camera mapping screen pixels to the world and back.
namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera looking along its forward (+z when unrotated); the screen origin is bottom-left and
    /// orthographicSize is half the visible height in world units.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        [SerializeField] private float m_orthographicSize = 5f;
        [SerializeField] private bool m_orthographic = true;

        /// <summary>Half the visible height in world units.</summary>
        public float orthographicSize { get { return m_orthographicSize; } set { m_orthographicSize = value; } }
        /// <summary>Orthographic projection (the only one the stand-in draws; true by default).</summary>
        public bool orthographic { get { return m_orthographic; } set { m_orthographic = value; } }

        /// <summary>The ray through that screen pixel: from the camera's plane along its forward.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float half = Screen.height / 2f;
            Transform t = transform;
            Vector3 origin = t.position
                + t.right * ((position.x - Screen.width / 2f) / half * m_orthographicSize)
                + t.up * ((position.y - half) / half * m_orthographicSize);
            return new Ray(origin, t.forward);
        }

        /// <summary>The screen pixel of a world point (z: distance in front of the camera).</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float half = Screen.height / 2f;
            Transform t = transform;
            Vector3 d = position - t.position;
            return new Vector3(Screen.width / 2f + Vector3.Dot(d, t.right) / m_orthographicSize * half,
                half + Vector3.Dot(d, t.up) / m_orthographicSize * half,
                Vector3.Dot(d, t.forward));
        }
    }
}

// Stands in for the Unity engine: Camera (a fixed orthographic mapping, 100 px per unit, origin at the
// screen centre) and Physics.Raycast against enabled BoxColliders in the XY plane.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] bool m_Orthographic = true;
        [SerializeField] float m_Depth;
        [SerializeField] Color m_BackgroundColor = Color.black;

        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
        public float depth { get { return m_Depth; } set { m_Depth = value; } }
        public Color backgroundColor { get { return m_BackgroundColor; } set { m_BackgroundColor = value; } }

        // The first live enabled camera whose object is tagged or named "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in UnityHost.LiveObjects())
                {
                    if (!go.activeInHierarchy || (go.tag != "MainCamera" && go.name != "MainCamera")) continue;
                    Camera cam = go.GetComponent<Camera>();
                    if ((object)cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x * 100f + Screen.width / 2, p.y * 100f + Screen.height / 2, p.z); }

        public Vector3 ScreenToWorldPoint(Vector3 s) { return new Vector3((s.x - Screen.width / 2) / 100f, (s.y - Screen.height / 2) / 100f, s.z); }

        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 w = ScreenToWorldPoint(s);
            return new Ray(new Vector3(w.x, w.y, -1000f), new Vector3(0f, 0f, 1f));
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }

    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Transform transform { get { return (object)collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

        // The nearest enabled BoxCollider on an active object whose world XY box contains the ray's XY.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            foreach (GameObject go in UnityHost.LiveObjects())
            {
                if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    if (!box.enabled) continue;
                    Vector3 c = go.transform.TransformPoint(box.center);
                    Vector3 s = Vector3.Scale(box.size, go.transform.lossyScale);
                    if (System.Math.Abs(ray.origin.x - c.x) > System.Math.Abs(s.x) / 2 || System.Math.Abs(ray.origin.y - c.y) > System.Math.Abs(s.y) / 2) continue;
                    float distance = c.z - ray.origin.z;
                    if (distance > maxDistance || (hit && distance >= hitInfo.distance)) continue;
                    hit = true;
                    hitInfo.collider = box;
                    hitInfo.distance = distance;
                    hitInfo.point = new Vector3(ray.origin.x, ray.origin.y, c.z);
                }
            }
            return hit;
        }
    }
}

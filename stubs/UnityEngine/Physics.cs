// Stands in for the Unity engine: Camera (a fixed orthographic mapping, 100 px per unit, origin at the
// screen centre) and Physics.Raycast against enabled BoxColliders in the XY plane.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The first live enabled camera whose object is tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in UnityHost.LiveObjects())
                {
                    if (!go.activeInHierarchy || go.tag != "MainCamera") continue;
                    Camera cam = go.GetComponent<Camera>();
                    if ((object)cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x * 100f + Screen.width / 2, p.y * 100f + Screen.height / 2, p.z); }

        // The inverse of WorldToScreenPoint, from in front of everything, looking along +z.
        public Ray ScreenPointToRay(Vector3 s)
        {
            return new Ray(new Vector3((s.x - Screen.width / 2) / 100f, (s.y - Screen.height / 2) / 100f, -1000f));
        }
    }

    public struct Ray
    {
        public Vector3 origin;

        public Ray(Vector3 origin) { this.origin = origin; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest enabled BoxCollider on an active object whose world XY box contains the ray's XY.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.PositiveInfinity;
            foreach (GameObject go in UnityHost.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    if (!box.enabled) continue;
                    Vector3 c = go.transform.TransformPoint(box.center);
                    Vector3 s = Vector3.Scale(box.size, go.transform.lossyScale);
                    if (System.Math.Abs(ray.origin.x - c.x) > System.Math.Abs(s.x) / 2 || System.Math.Abs(ray.origin.y - c.y) > System.Math.Abs(s.y) / 2) continue;
                    float distance = c.z - ray.origin.z;
                    if (distance >= nearest) continue;
                    hitInfo.collider = box;
                    nearest = distance;
                }
            }
            return (object)hitInfo.collider != null;
        }
    }
}

// Stand-in for UnityEngine.RectTransformUtility (Unity engine, UI module): a screen point cast onto a rect's plane; with no camera the screen is an overlay canvas whose world units are pixels.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            Ray ray = cam != null ? cam.ScreenPointToRay(screenPoint) : new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward);
            Vector3 normal = rect.rotation * Vector3.forward;
            float facing = Vector3.Dot(ray.direction, normal);
            float distance = facing == 0f ? -1f : Vector3.Dot(rect.position - ray.origin, normal) / facing;
            worldPoint = ray.origin + ray.direction * distance;
            return distance >= 0f;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            bool hit = ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out Vector3 world);
            localPoint = hit ? (Vector2)rect.InverseTransformPoint(world) : Vector2.zero;
            return hit;
        }
    }
}

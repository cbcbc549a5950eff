// Stand-in for ProCamera2D (the camera-follow plugin), not the real SDK: a plain follow camera
// that moves toward the average position of its targets, keeping its own z.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        // Seconds to close most of the gap; 0 snaps to the targets every frame.
        public float HorizontalFollowSmoothness = 0.15f;
        public float VerticalFollowSmoothness = 0.15f;

        readonly List<Transform> targets = new List<Transform>();

        public void AddCameraTarget(Transform target)
        {
            targets.Add(target);
        }

        // The targets are dropped at once; duration (a fade-out in the plugin) is ignored.
        public void RemoveAllCameraTargets(float duration)
        {
            targets.Clear();
        }

        public void CenterOnTargets()
        {
            Vector3 center;
            if (Average(targets, out center))
                transform.position = new Vector3(center.x, center.y, transform.position.z);
        }

        void LateUpdate()
        {
            transform.position = Follow(transform.position, targets, HorizontalFollowSmoothness, VerticalFollowSmoothness);
        }

        // Average of the live targets; false when there is none.
        internal static bool Average(List<Transform> list, out Vector3 center)
        {
            float x = 0f;
            float y = 0f;
            int count = 0;
            foreach (Transform t in list)
            {
                if (t == null)
                    continue;
                x += t.position.x;
                y += t.position.y;
                count++;
            }
            center = count > 0 ? new Vector3(x / count, y / count, 0f) : Vector3.zero;
            return count > 0;
        }

        // One frame's step from position toward the targets' average, z kept.
        internal static Vector3 Follow(Vector3 position, List<Transform> list, float smoothX, float smoothY)
        {
            Vector3 center;
            if (!Average(list, out center))
                return position;
            float x = position.x + (center.x - position.x) * Step(smoothX);
            float y = position.y + (center.y - position.y) * Step(smoothY);
            return new Vector3(x, y, position.z);
        }

        static float Step(float smoothness)
        {
            if (smoothness <= 0f)
                return 1f;
            return Mathf.Min(1f, Time.deltaTime / smoothness);
        }
    }
}

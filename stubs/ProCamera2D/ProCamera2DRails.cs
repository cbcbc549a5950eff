// Stand-in for ProCamera2D's rails extension, not the real SDK: no rail path, the camera simply
// follows its rails targets like ProCamera2D does, with that component's smoothness.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DRails : MonoBehaviour
    {
        readonly List<Transform> targets = new List<Transform>();

        public void AddRailsTarget(Transform target)
        {
            targets.Add(target);
        }

        public void RemoveRailsTarget(Transform target)
        {
            targets.Remove(target);
        }

        void LateUpdate()
        {
            // Smoothness comes from the ProCamera2D on the same object; without one it snaps.
            ProCamera2D camera2D = GetComponent<ProCamera2D>();
            float smoothX = camera2D != null ? camera2D.HorizontalFollowSmoothness : 0f;
            float smoothY = camera2D != null ? camera2D.VerticalFollowSmoothness : 0f;
            transform.position = ProCamera2D.Follow(transform.position, targets, smoothX, smoothY);
        }
    }
}

// Stand-in for Unity's Transform: not Unity. 2D only: a rotation is an angle about z.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Transform : Component
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        float localAngle;

        public Transform parent { get { return parentValue; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return parentValue == null ? 0 : parentValue.children.IndexOf(this); }
        /// <summary>
        /// Only direct children whose name equals n exactly are searched, so a path such as "a/b"
        /// finds nothing in this stub; Unity's Transform.Find also follows slash-separated paths.
        /// </summary>
        public Transform Find(string n) { return children.Find(c => c.name == n); }

        /// <summary>
        /// With worldPositionStays this stub keeps world position and angle but leaves localScale
        /// unchanged, whereas Unity also adjusts localScale to keep the world scale.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            float angle = WorldAngle;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                WorldAngle = angle;
            }
            StandIn.ParentChanged(gameObject, wasActive);
        }

        internal float WorldAngle
        {
            get { return parentValue == null ? localAngle : parentValue.WorldAngle + localAngle; }
            set { localAngle = parentValue == null ? value : value - parentValue.WorldAngle; }
        }

        Vector3 WorldScale
        {
            get
            {
                Vector3 s = localScale;
                for (Transform t = parentValue; t != null; t = t.parentValue)
                    s = new Vector3(s.x * t.localScale.x, s.y * t.localScale.y, s.z * t.localScale.z);
                return s;
            }
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            float r = degrees * Mathf.Deg2Rad, c = Mathf.Cos(r), s = Mathf.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = WorldScale;
            return position + Turn(new Vector3(p.x * s.x, p.y * s.y, p.z * s.z), WorldAngle);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Turn(p - position, -WorldAngle), s = WorldScale;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation { get { return Quaternion.Euler(0, 0, WorldAngle); } set { WorldAngle = value.eulerAngles.z; } }
        public Quaternion localRotation { get { return Quaternion.Euler(0, 0, localAngle); } set { localAngle = value.eulerAngles.z; } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value.x, value.y, value.z); } }

        public Vector3 right
        {
            get { return Turn(Vector3.right, WorldAngle); }
            set { WorldAngle = Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg; }
        }
        public Vector3 up
        {
            get { return Turn(Vector3.up, WorldAngle); }
            set { WorldAngle = Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg - 90f; }
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : Turn(translation, WorldAngle);
        }

        /// <summary>
        /// Only the z angle is applied and x and y are ignored, unlike Unity, which rotates about
        /// all three axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) { localAngle += zAngle; }
        public void Rotate(Vector3 eulers) { localAngle += eulers.z; }
    }
}

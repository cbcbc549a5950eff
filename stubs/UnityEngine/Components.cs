// Stand-in for Unity's Animator, AudioSource, renderers and Camera: not Unity. They only hold state;
// an AudioSource that starts prints one line, and the Animator sends the animation events that the
// host's scene builders list (AddEvent, stand-in only), as Unity's clips would.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        sealed class Event
        {
            public string parameter, message;
            public float delay;
        }

        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        [SerializeField] List<Event> events = new List<Event>();

        /// <summary>Stand-in only: when parameter (null: when this object is enabled) is set true or triggered, after delay seconds send message to this object.</summary>
        public void AddEvent(string parameter, float delay, string message)
        {
            events.Add(new Event { parameter = parameter, delay = delay, message = message });
        }

        internal void Switched(bool on)
        {
            StandIn.CancelTimers(this, null);
            values.Clear();
            if (on) Raise(null);
        }

        void Raise(string parameter)
        {
            foreach (Event e in events.Where(x => x.parameter == parameter))
                StandIn.AddTimer(this, e.message, e.delay, true, () => gameObject.SendMessage(e.message));
        }

        void Set(string name, object value)
        {
            bool rising = value is bool b && b && !GetBool(name);
            values[name] = value;
            if (rising && isActiveAndEnabled) Raise(name);
        }

        public void SetBool(string name, bool value) { Set(name, value); }
        public bool GetBool(string name) { return values.TryGetValue(name, out object v) && v is bool b && b; }
        public void SetFloat(string name, float value) { Set(name, value); }
        public float GetFloat(string name) { return values.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetInteger(string name, int value) { Set(name, value); }
        public int GetInteger(string name) { return values.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public void SetTrigger(string name) { values.Remove(name); Set(name, true); }
        public void ResetTrigger(string name) { values[name] = false; }
    }

    public sealed class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only marks the source as playing and logs its name, and no clip sounds. isPlaying stays
        /// true until Stop, whereas Unity clears it when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; Debug.Log("[sound] " + name); }
        public void Stop() { isPlaying = false; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class LineRenderer : Renderer
    {
        public int positionCount = 2;
        readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions.TryGetValue(index, out Vector3 p) ? p : Vector3.zero; }
    }

    public sealed class Sprite : Object { }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get { return StandIn.Objects.Where(o => o.activeInHierarchy && o.CompareTag("MainCamera")).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
        }

        /// <summary>
        /// Treats the camera as orthographic and unrotated, scaling by orthographicSize over half
        /// the screen height. Unity's version uses the camera's actual projection and rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize / (Screen.height / 2f);
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
    }
}

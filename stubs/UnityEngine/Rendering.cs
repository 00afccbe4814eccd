// A stand-in for the Unity engine (not Unity's code): camera, renderers, animator, audio and UI as
// plain values. Nothing is drawn and nothing is heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An orthographic camera; the main one is the active camera tagged "MainCamera".</summary>
    public class Camera : Component
    {
        public float orthographicSize = 2f;
        public int pixelWidth = 960, pixelHeight = 640;
        public float aspect => (float)pixelWidth / pixelHeight;

        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
            transform.position.x + (p.x / pixelWidth * 2 - 1) * orthographicSize * aspect,
            transform.position.y + (p.y / pixelHeight * 2 - 1) * orthographicSize, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
            ((p.x - transform.position.x) / (orthographicSize * aspect) + 1) / 2 * pixelWidth,
            ((p.y - transform.position.y) / orthographicSize + 1) / 2 * pixelHeight, 0);

        internal bool Sees(Vector3 p) =>
            Mathf.Abs(p.x - transform.position.x) <= orthographicSize * aspect && Mathf.Abs(p.y - transform.position.y) <= orthographicSize;
    }

    public class Renderer : Component
    {
        internal bool wasVisible;
        Material own;
        public string sortingLayerName;
        public MaterialPropertyBlock propertyBlock;
        public Material material => own ?? (own = new Material());
        /// <summary>True while the object is active and its position lies inside the main camera's view.</summary>
        public bool isVisible => gameObject.activeInHierarchy && Camera.main != null && Camera.main.Sees(transform.position);
        public void SetPropertyBlock(MaterialPropertyBlock properties) => propertyBlock = properties;
    }

    public class SpriteRenderer : Renderer
    {
        public bool flipX, flipY;
    }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class MaterialPropertyBlock
    {
        readonly Dictionary<int, Color> colors = new Dictionary<int, Color>();
        public void SetColor(int nameID, Color value) => colors[nameID] = value;
        public Color GetColor(int nameID) => colors.TryGetValue(nameID, out Color c) ? c : Color.clear;
    }

    public static class Shader
    {
        static readonly List<string> names = new List<string>();
        public static int PropertyToID(string name)
        {
            if (!names.Contains(name)) names.Add(name);
            return names.IndexOf(name);
        }
    }

    public class Sprite : Object { }

    /// <summary>Records that it played, unless its object is inactive.</summary>
    public class AudioSource : Component
    {
        public void Play()
        {
            if (gameObject.activeInHierarchy) Engine.Sounds.Add(name);
        }
    }

    /// <summary>
    /// Plays the clips that the scene gives its states: at each event's time the named method gets
    /// the message, and at the clip's end the following state starts (the same one when none is
    /// named). Parameters are stored only. Each activation starts over in the default state.
    /// </summary>
    public class Animator : Component
    {
        public class Clip
        {
            public float length;
            public string next;
            public (float time, string method)[] events;
        }

        public Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string defaultState;
        string state;
        float time;
        int plays;

        public string currentState => state;

        public void AddClip(string name, float length, string next = null, params (float, string)[] events)
        {
            clips[name] = new Clip { length = length, next = next, events = events };
            defaultState = defaultState ?? name;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            state = stateName;
            time = clips.TryGetValue(stateName, out Clip clip) ? normalizedTime * clip.length : 0;
            plays++;
        }

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;

        internal void Rebind()
        {
            parameters = new Dictionary<string, object>();
            if (defaultState != null) Play(defaultState);
        }

        internal void Advance(float dt)
        {
            if (state == null || !clips.TryGetValue(state, out Clip clip)) return;
            float from = time;
            int play = plays;
            time += dt;
            foreach (var (at, method) in clip.events)
            {
                if (at > from + 1e-4f && at <= time + 1e-4f)
                {
                    Engine.Send(gameObject, method);
                    if (plays != play || !gameObject.activeInHierarchy) return;
                }
            }
            if (time >= clip.length - 1e-4f) Play(clip.next ?? state);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Text : Component
    {
        public string text = "";
    }
}

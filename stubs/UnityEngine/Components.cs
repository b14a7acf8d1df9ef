// Stand-in for the game engine (Unity): assets, renderers, camera, audio and UI components.
// Not the engine: nothing is drawn or heard; each member holds the value the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only AudioSource volume, CanvasGroup alpha and Image fill amount are clamped on write; every
    /// other value is kept exactly as given.
    /// </summary>
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class Mesh : Object { }
    public class Font : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
        }

        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        bool instanced;

        public bool enabled { get; set; } = true;
        public Material[] sharedMaterials { get => shared; set { shared = value; instanced = false; } }

        // Like the engine, the first read gives this renderer its own copies of its materials.
        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    shared = System.Array.ConvertAll(shared, m => m == null ? null : new Material(m));
                    instanced = true;
                }
                return (Material[])shared.Clone();
            }
            set { shared = (Material[])value.Clone(); instanced = true; }
        }

        public Material material
        {
            get => materials.Length > 0 ? materials[0] : null;
            set
            {
                if (shared.Length == 0) shared = new Material[1];
                shared[0] = value;
            }
        }
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    public class LineRenderer : Renderer
    {
        /// <summary>
        /// Holds exactly two points, with no positionCount to change that, unlike Unity.
        /// </summary>
        public Vector3[] positions { get; } = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
        public float offsetZ { get; set; }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isEmitting => isPlaying;
        public bool isStopped => !isPlaying;
        // Stand-in only: how many particles were emitted.
        public int emitted { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Emit(int count) { emitted += count; }
    }

    public class AudioSource : Behaviour
    {
        float sourceVolume = 1f;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get => sourceVolume; set => sourceVolume = Mathf.Clamp01(value); }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets a flag, unlike Unity, where isPlaying turns false again once a
        /// non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class CanvasGroup : Behaviour
    {
        float groupAlpha = 1f;

        public float alpha { get => groupAlpha; set => groupAlpha = Mathf.Clamp01(value); }
        public bool interactable { get; set; } = true;
    }

    // Perspective only: position, rotation, a 60 degree field of view and the screen's size.
    public class Camera : Behaviour
    {
        const float fieldOfView = 60f;

        // The enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        float TanHalf => Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
        float Aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(0.5f + local.x / (local.z * TanHalf * Aspect) / 2, 0.5f + local.y / (local.z * TanHalf) / 2, local.z);
        }

        Vector3 ViewDirection(Vector3 screen) => new Vector3(
            (screen.x / Screen.width - 0.5f) * 2 * TanHalf * Aspect, (screen.y / Screen.height - 0.5f) * 2 * TanHalf, 1);

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * (ViewDirection(position) * position.z);

        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * ViewDirection(position));
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>
        /// Any name is stored and true is returned, unlike Unity, which returns false for a name
        /// that is not an exposed parameter.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : EventSystems.UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        float fill = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Selectable : EventSystems.UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        /// <summary>
        /// Has no range and no event, so any value is kept and -5 stays -5. This is unlike Unity,
        /// which clamps value to minValue..maxValue (0..1 by default) and fires onValueChanged.
        /// </summary>
        public float value { get; set; }
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }
}

// Stands in for Unity's built-in components that keep values (Camera, Light, Renderer,
// Projector, MeshRenderer, SkinnedMeshRenderer, AudioSource, AudioListener, ParticleSystem,
// GUIText) and RectTransformUtility: nothing is drawn or played; an AudioSource or a
// ParticleSystem stops playing after its clip or duration unless it loops.
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                var all = allCameras;
                return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
            }
        }
        public static Camera[] allCameras => Player.s_Objects.Where(g => !g.m_Destroyed && g.m_ActiveCached)
            .SelectMany(g => g.m_Components.OfType<Camera>()).Where(c => !c.m_Destroyed && c.m_Enabled).ToArray();
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0);
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float aspect => (float)pixelWidth / pixelHeight;
        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
        public void Render() { }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            if (orthographic) return new Vector3(l.x / (orthographicSize * aspect) * 0.5f + 0.5f, l.y / orthographicSize * 0.5f + 0.5f, l.z);
            float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * (l.z == 0 ? 1e-5f : l.z);
            return new Vector3(l.x / (h * aspect) * 0.5f + 0.5f, l.y / h * 0.5f + 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float hy = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z;
            var l = new Vector3((v.x - 0.5f) * 2 * hy * aspect, (v.y - 0.5f) * 2 * hy, v.z);
            return transform.position + transform.rotation * l;
        }
        public Vector3 WorldToScreenPoint(Vector3 p) { var v = WorldToViewportPoint(p); return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
    }

    public class Projector : Behaviour
    {
        public Material material { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 2f;
        public float fieldOfView { get; set; } = 60f;
        public float aspectRatio { get; set; } = 1f;
        public float nearClipPlane { get; set; } = 0.1f;
        public float farClipPlane { get; set; } = 100f;
        public int ignoreLayers { get; set; }
    }

    public enum LightType { Spot, Directional, Point, Area }
    public enum LightShadows { None, Hard, Soft }
    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public LightShadows shadows { get; set; }
        public int cullingMask { get; set; } = -1;
    }

    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        bool m_Instanced;
        public bool enabled { get => m_Enabled; set => SetEnabled(value); }
        public bool isVisible => m_Enabled && gameObject.activeInHierarchy;
        public Material sharedMaterial { get => m_Materials.FirstOrDefault(); set { m_Materials = new[] { value }; m_Instanced = false; } }
        public Material[] sharedMaterials { get => (Material[])m_Materials.Clone(); set { m_Materials = (Material[])value.Clone(); m_Instanced = false; } }
        // The renderer's own copies of its materials (a blank one when it has none).
        public Material material
        {
            get { if (m_Materials.Length == 0) m_Materials = new[] { new Material(Shader.Find("Standard")) }; return materials[0]; }
            set => sharedMaterial = value;
        }
        public Material[] materials
        {
            get
            {
                if (!m_Instanced) { m_Materials = m_Materials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray(); m_Instanced = true; }
                return (Material[])m_Materials.Clone();
            }
            set { m_Materials = (Material[])value.Clone(); m_Instanced = true; }
        }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public bool updateWhenOffscreen { get; set; }
    }

    public class AudioSource : Behaviour
    {
        float m_Start = float.NegativeInfinity;
        bool m_Playing, m_Paused;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;
        public bool ignoreListenerPause { get; set; }
        public bool isPlaying => m_Playing && !m_Paused && (loop || clip != null && Time.unscaledTime - m_Start < clip.length);
        public float time { get => m_Playing && clip != null ? (Time.unscaledTime - m_Start) % Mathf.Max(clip.length, 1e-3f) : 0f; set => m_Start = Time.unscaledTime - value; }
        public void Play() { m_Playing = true; m_Paused = false; m_Start = Time.unscaledTime; }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) { Play(); m_Start += delay; }
        public void Stop() { m_Playing = false; m_Paused = false; }
        public void Pause() => m_Paused = true;
        public void UnPause() => m_Paused = false;
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
        bool m_AwakePlayed;
        internal override void EngineEnable() { if (playOnAwake && clip != null && !m_AwakePlayed) { m_AwakePlayed = true; Play(); } }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class ParticleSystem : Component
    {
        float m_Start = float.NegativeInfinity;
        bool m_Playing, m_Paused, m_AwakePlayed;
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public float startRotation { get; set; }
        public Color startColor { get; set; } = Color.white;
        public float playbackSpeed { get; set; } = 1f;
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public float gravityModifier { get; set; }
        public int maxParticles { get; set; } = 1000;
        public int particleCount => isPlaying ? 1 : 0;
        public float time => isPlaying ? Time.time - m_Start : 0f;
        public bool isPlaying => m_Playing && !m_Paused && (loop || Time.time - m_Start < startDelay + duration + startLifetime);
        public bool isPaused => m_Paused;
        public bool isStopped => !isPlaying && !m_Paused;
        ParticleSystem[] Group(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        public void Play() => Play(true);
        public void Play(bool withChildren) { foreach (var p in Group(withChildren)) { p.m_Playing = true; p.m_Paused = false; p.m_Start = Time.time; } }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { foreach (var p in Group(withChildren)) { p.m_Playing = false; p.m_Paused = false; } }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { foreach (var p in Group(withChildren)) p.m_Paused = true; }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren) { }
        public void Simulate(float t) => Simulate(t, true, true);
        public void Simulate(float t, bool withChildren, bool restart) { foreach (var p in Group(withChildren)) { p.m_Playing = true; p.m_Paused = true; p.m_Start = Time.time - t; } }
        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren) => Group(withChildren).Any(p => p.isPlaying);
        public void Emit(int count) { }
        internal override void EngineEnable() { if (playOnAwake && !m_AwakePlayed) { m_AwakePlayed = true; Play(false); } }
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public Font font { get; set; }
        public Material material { get; set; }
    }
}

// Stands in for Unity's built-in components that keep values (Camera, Renderer, Projector,
// MeshRenderer, SkinnedMeshRenderer, AudioSource, ParticleSystem, GUIText) and
// RectTransformUtility: nothing is drawn or played; an AudioSource stops playing after its clip
// unless it loops.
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
                // Camera.main falls back to the first enabled camera of an active object when none
                // is tagged MainCamera, unlike Unity, which returns null in that case.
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
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0);
        public RenderTexture targetTexture { get; set; }
        public float aspect => (float)pixelWidth / pixelHeight;
        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            if (orthographic) return new Vector3(l.x / (orthographicSize * aspect) * 0.5f + 0.5f, l.y / orthographicSize * 0.5f + 0.5f, l.z);
            float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * (l.z == 0 ? 1e-5f : l.z);
            return new Vector3(l.x / (h * aspect) * 0.5f + 0.5f, l.y / h * 0.5f + 0.5f, l.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p) { var v = WorldToViewportPoint(p); return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam == null ? worldPoint : cam.WorldToScreenPoint(worldPoint);
    }

    public class Projector : Behaviour
    {
        public Material material { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 2f;
        public float nearClipPlane { get; set; } = 0.1f;
        public float farClipPlane { get; set; } = 100f;
        public int ignoreLayers { get; set; }
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        bool m_Instanced;
        public Material sharedMaterial { get => m_Materials.FirstOrDefault(); set { m_Materials = new[] { value }; m_Instanced = false; } }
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
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class AudioSource : Behaviour
    {
        float m_Start = float.NegativeInfinity;
        bool m_Playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying => m_Playing && (loop || clip != null && Time.unscaledTime - m_Start < clip.length);
        public void Play() { m_Playing = true; m_Start = Time.unscaledTime; }
        public void Stop() { m_Playing = false; }
        /// <summary>
        /// PlayOneShot plays nothing in this stub, unlike Unity, which plays the clip once on this
        /// source.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        bool m_AwakePlayed;
        internal override void EngineEnable() { if (playOnAwake && clip != null && !m_AwakePlayed) { m_AwakePlayed = true; Play(); } }
    }

    public class ParticleSystem : Component
    {
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public float startRotation { get; set; }
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        /// <summary>
        /// Play and Simulate do nothing in this stub, unlike Unity, which emits and advances
        /// particles.
        /// </summary>
        public void Play() { }
        public void Simulate(float t, bool withChildren, bool restart) { }
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; } = "";
    }
}

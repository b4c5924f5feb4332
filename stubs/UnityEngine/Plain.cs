// Stands in for the Unity engine: the plain types (values stored, nothing drawn, played or simulated):
// renderers, materials, shaders, meshes, audio, text mesh, colliders, animation, particles, assets, attributes.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Size = Vector3.one;
        [SerializeField] Vector3 m_Center = Vector3.zero;

        public Vector3 size { get { return m_Size; } set { m_Size = value; } }
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;
        [SerializeField] Material[] m_Materials;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Material material
        {
            get { if (m_Material == null) m_Material = new Material(Shader.Find("Standard")); return m_Material; }
            set { m_Material = value; }
        }

        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; } }

        public Material[] materials
        {
            get { return m_Materials ?? (m_Material == null ? new Material[0] : new Material[] { m_Material }); }
            set { m_Materials = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        Dictionary<int, float> m_Floats = new Dictionary<int, float>();

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;

        public Material(Shader shader) { this.shader = shader; m_Name = ""; }
        public Material(Material source) { shader = source.shader; color = source.color; m_Floats = new Dictionary<int, float>(source.m_Floats); m_Name = source.m_Name; }

        public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }
        public void SetFloat(int nameID, float value) { m_Floats[nameID] = value; }
        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
        public float GetFloat(int nameID) { float v; return m_Floats.TryGetValue(nameID, out v) ? v : 0f; }
    }

    public class Shader : Object
    {
        static Dictionary<string, int> s_Ids = new Dictionary<string, int>();

        public static Shader Find(string name) { return new Shader { m_Name = name }; }

        public static int PropertyToID(string name)
        {
            int id;
            if (!s_Ids.TryGetValue(name, out id)) s_Ids[name] = id = s_Ids.Count + 1;
            return id;
        }
    }

    public class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;

        public Mesh mesh { get { if (m_Mesh == null) m_Mesh = new Mesh(); return m_Mesh; } set { m_Mesh = value; } }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
    }

    public class TextMesh : Component
    {
        [SerializeField] string m_Text = "";
        [SerializeField] Color m_Color = Color.white;

        public string text { get { return m_Text; } set { m_Text = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] float m_Pitch = 1f;
        [SerializeField] bool m_Loop;
        bool m_Playing;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = value; } }
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool isPlaying { get { return m_Playing; } }

        public void Play() { m_Playing = true; }
        public void Stop() { m_Playing = false; }
        public void Pause() { m_Playing = false; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class Animation : Behaviour
    {
        bool m_Playing;

        public bool isPlaying { get { return m_Playing; } }

        public bool Play() { m_Playing = true; return true; }
        public bool Play(string animation) { m_Playing = true; return true; }
        public void Stop() { m_Playing = false; }
    }

    public class ParticleSystem : Component
    {
        bool m_Playing;

        public bool isPlaying { get { return m_Playing; } }

        public void Play() { m_Playing = true; }
        public void Stop() { m_Playing = false; }
        public void Clear() { }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        internal Sprite(Texture2D texture) { this.texture = texture; }
    }

    public class Font : Object { }

    public class AudioClip : Object
    {
        public float length { get { return 0f; } }
    }

    public class TextAsset : Object
    {
        string m_Text;
        byte[] m_Bytes;

        public TextAsset(string text) : this(text, Encoding.UTF8.GetBytes(text)) { }
        internal TextAsset(string text, byte[] bytes) { m_Text = text; m_Bytes = bytes; }

        public string text { get { return m_Text; } }
        public byte[] bytes { get { return m_Bytes; } }

        public override string ToString() { return m_Text; }
    }

    [Serializable]
    public class AnimationCurve { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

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
        [SerializeField] Material m_Material;

        /// <summary>
        /// Unlike Unity, no copy is made: a Standard-shader material is created only when none is
        /// set, otherwise the shared one comes back, so SetFloat through it changes every renderer
        /// sharing that material.
        /// </summary>
        public Material material
        {
            get { if (m_Material == null) m_Material = new Material(Shader.Find("Standard")); return m_Material; }
            set { m_Material = value; }
        }

        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        public Material(Shader shader) { m_Name = ""; }

        public void SetFloat(string name, float value) { m_Floats[name] = value; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name, even an unknown one, gives a new Shader here; Unity returns null for a shader
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { m_Name = name }; }
    }

    public class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;

        public Mesh mesh { get { if (m_Mesh == null) m_Mesh = new Mesh(); return m_Mesh; } set { m_Mesh = value; } }
    }

    public class Mesh : Object
    {
        /// <summary>
        /// These getters return the stored array itself, so editing an element changes the mesh at
        /// once; Unity returns copies.
        /// </summary>
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
    }

    public class TextMesh : Component
    {
        [SerializeField] string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value; } }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] float m_Pitch = 1f;
        [SerializeField] bool m_Loop;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = value; } }
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }

        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Animation : Behaviour { }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        internal Sprite() { }
    }

    public class Font : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        byte[] m_Bytes;

        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

        public byte[] bytes { get { return m_Bytes; } }

        // The bytes as UTF-8 text.
        public override string ToString() { return Encoding.UTF8.GetString(m_Bytes); }
    }

    [Serializable]
    public class AnimationCurve { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}

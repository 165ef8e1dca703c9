// Stand-in for UnityEngine (engine): rendering state. Camera with a real perspective (and
// orthographic) projection in Unity's conventions, Screen, Renderer/MeshRenderer/SpriteRenderer with
// Unity's material-instance rule, Material, Shader, Texture/Texture2D with real PNG encode/decode
// (BigGustave), Sprite, Mesh/MeshFilter, LensFlare, ParticleSystem, QualitySettings and
// RenderSettings. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>The screen in pixels: 1280x720.</summary>
    public sealed class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    /// <summary>
    /// Camera looks along its local +Z. Viewport (0,0) is bottom-left and (1,1) top-right; screen
    /// points are viewport times the pixel size; z of a projected point is the distance along the
    /// camera's forward axis. Position and rotation of the transform are used (not its scale).
    /// </summary>
    public class Camera : Behaviour
    {
        [SerializeField] private float m_FieldOfView = 60f;
        [SerializeField] private float m_NearClipPlane = 0.3f;
        [SerializeField] private bool m_Orthographic;
        [SerializeField] private float m_OrthographicSize = 5f;
        private float aspectField = -1f;

        /// <summary>The enabled camera on an active object tagged "MainCamera", or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in Host.SceneObjects(typeof(Camera), false))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        /// <summary>Vertical field of view in degrees.</summary>
        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = Mathf.Clamp(value, 1e-5f, 179f); } }
        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        /// <summary>Width over height: the screen's unless set.</summary>
        public float aspect { get { return aspectField > 0f ? aspectField : (float)pixelWidth / pixelHeight; } set { aspectField = value; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        // Half extents of the view at distance 1 (perspective) or in world units (orthographic).
        private float HalfHeight { get { return m_Orthographic ? m_OrthographicSize : Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad); } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float halfH = HalfHeight;
            float halfW = halfH * aspect;
            float x, y;
            if (m_Orthographic)
            {
                x = local.x / halfW;
                y = local.y / halfH;
            }
            else
            {
                // Points behind the camera divide by a negative depth and come out mirrored, as in Unity.
                float z = Mathf.Abs(local.z) < 1e-7f ? 1e-7f : local.z;
                x = local.x / (z * halfW);
                y = local.y / (z * halfH);
            }
            return new Vector3(x * 0.5f + 0.5f, y * 0.5f + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfH = HalfHeight;
            float halfW = halfH * aspect;
            float nx = position.x * 2f - 1f;
            float ny = position.y * 2f - 1f;
            Vector3 local = m_Orthographic
                ? new Vector3(nx * halfW, ny * halfH, position.z)
                : new Vector3(nx * halfW * position.z, ny * halfH * position.z, position.z);
            Transform t = transform;
            return t.position + t.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }

        /// <summary>A ray from the near plane through the point (z ignored), as Unity's.</summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
            if (m_Orthographic) return new Ray(near, transform.forward);
            return new Ray(near, near - transform.position);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(new Vector3(position.x / pixelWidth, position.y / pixelHeight, 0f));
        }
    }

    public class Shader : Object { }

    /// <summary>Named properties (colors, textures) as the shader would hold them. Unset ones read as default.</summary>
    public class Material : Object
    {
        [Serializable]
        private class Property
        {
            public string name;
            public Color color;
            public Texture texture;
        }

        [SerializeField] private List<Property> m_Properties = new List<Property>();

        public Material(Shader shader) { name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            name = source.name;
            foreach (Property p in source.m_Properties)
                m_Properties.Add(new Property { name = p.name, color = p.color, texture = p.texture });
        }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        private Property Find(string propertyName, bool create)
        {
            foreach (Property p in m_Properties) if (p.name == propertyName) return p;
            if (!create) return null;
            Property added = new Property { name = propertyName };
            m_Properties.Add(added);
            return added;
        }

        public void SetColor(string propertyName, Color value) { Find(propertyName, true).color = value; }
        public Color GetColor(string propertyName) { Property p = Find(propertyName, false); return p != null ? p.color : default(Color); }
        public void SetTexture(string propertyName, Texture value) { Find(propertyName, true).texture = value; }
        public Texture GetTexture(string propertyName) { Property p = Find(propertyName, false); return p != null ? p.texture : null; }
    }

    /// <summary>
    /// sharedMaterials are the assigned assets. Reading materials gives this renderer its own
    /// copies ("Name (Instance)"), made once per slot as Unity does; the getter returns a new array.
    /// </summary>
    public class Renderer : Component
    {
        [SerializeField] private Material[] m_Materials = new Material[0];
        private HashSet<Material> instances = new HashSet<Material>();

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
        }

        private Material Instance(int slot)
        {
            Material m = m_Materials[slot];
            if (m == null || instances.Contains(m)) return m;
            Material copy = new Material(m);
            copy.name = m.name + " (Instance)";
            instances.Add(copy);
            m_Materials[slot] = copy;
            return copy;
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++) Instance(i);
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Color m_Color = Color.white;

        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public enum TextureFormat { RGBA32 = 4 }

    public class Texture : Object { }

    /// <summary>
    /// Pixels are kept as RGBA bytes (so colors quantize to 1/255 as in Unity),
    /// row 0 at the bottom. SetPixel ignores outside coordinates.
    /// </summary>
    public class Texture2D : Texture
    {
        [SerializeField] private int m_Width;
        [SerializeField] private int m_Height;
        [SerializeField] private byte[] m_Data;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            if (width <= 0 || height <= 0) throw new ArgumentException("Texture dimensions must be positive: " + width + "x" + height);
            m_Width = width;
            m_Height = height;
            m_Data = new byte[width * height * 4];
        }

        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }

        private static byte ToByte(float v) { return (byte)Math.Round(Mathf.Clamp01(v) * 255f); }

        private Color Read(int index)
        {
            int i = index * 4;
            return new Color(m_Data[i] / 255f, m_Data[i + 1] / 255f, m_Data[i + 2] / 255f, m_Data[i + 3] / 255f);
        }

        private void Write(int index, Color c)
        {
            int i = index * 4;
            m_Data[i] = ToByte(c.r);
            m_Data[i + 1] = ToByte(c.g);
            m_Data[i + 2] = ToByte(c.b);
            m_Data[i + 3] = ToByte(c.a);
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            Write(y * m_Width + x, color);
        }
        public Color[] GetPixels()
        {
            Color[] result = new Color[m_Width * m_Height];
            for (int i = 0; i < result.Length; i++) result[i] = Read(i);
            return result;
        }
        /// <summary>Uploads to the GPU in Unity; here the CPU copy is the texture, so nothing more to do.</summary>
        public void Apply() { }

        /// <summary>A real PNG of the pixels (top row first in the file, as PNG stores it).</summary>
        public byte[] EncodeToPNG()
        {
            BigGustave.PngBuilder builder = BigGustave.PngBuilder.Create(m_Width, m_Height, true);
            for (int y = 0; y < m_Height; y++)
            {
                for (int x = 0; x < m_Width; x++)
                {
                    Color c = Read(y * m_Width + x);
                    builder.SetPixel(new BigGustave.Pixel(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a), false), x, m_Height - 1 - y);
                }
            }
            using (MemoryStream stream = new MemoryStream())
            {
                builder.Save(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Replaces size and pixels with a decoded PNG.
        /// Returns false and leaves the texture as it was when the data is not a PNG.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            BigGustave.Png png;
            try { png = BigGustave.Png.Open(data); }
            catch (Exception) { return false; }
            int w = png.Width, h = png.Height;
            byte[] pixels = new byte[w * h * 4];
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    BigGustave.Pixel p = png.GetPixel(x, h - 1 - y);
                    int i = (y * w + x) * 4;
                    pixels[i] = p.R;
                    pixels[i + 1] = p.G;
                    pixels[i + 2] = p.B;
                    pixels[i + 3] = png.HasAlphaChannel ? p.A : (byte)255;
                }
            }
            m_Width = w;
            m_Height = h;
            m_Data = pixels;
            return true;
        }
    }

    public class Sprite : Object
    {
        [SerializeField] private Texture2D textureField;
        [SerializeField] private Rect rectField;

        private Sprite() { }

        public Texture2D texture { get { return textureField; } }
        public Rect rect { get { return rectField; } }

        /// <summary>The rect must lie inside the texture.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (texture == null) throw new ArgumentNullException("texture");
            if (rect.x < 0 || rect.y < 0 || rect.xMax > texture.width || rect.yMax > texture.height)
            {
                Debug.LogError("Could not create sprite (" + rect.x + ", " + rect.y + ", " + rect.width + ", " + rect.height + ") from a " + texture.width + "x" + texture.height + " texture.");
                return null;
            }
            return new Sprite
            {
                textureField = texture,
                rectField = rect,
            };
        }
    }

    public sealed class Mesh : Object
    {
        [SerializeField] private Vector3[] m_Vertices = new Vector3[0];
        internal Vector3 boundsMin, boundsMax;

        public Mesh() { }

        /// <summary>Get returns a copy; set copies the array in.</summary>
        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
        }

        /// <summary>Recomputes the local bounding box from the vertices (kept for the host and physics).</summary>
        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { boundsMin = boundsMax = Vector3.zero; return; }
            boundsMin = boundsMax = m_Vertices[0];
            foreach (Vector3 v in m_Vertices)
            {
                boundsMin = Vector3.Min(boundsMin, v);
                boundsMax = Vector3.Max(boundsMax, v);
            }
        }

        internal Mesh Copy()
        {
            Mesh m = new Mesh { m_Vertices = (Vector3[])m_Vertices.Clone() };
            m.boundsMin = boundsMin;
            m.boundsMax = boundsMax;
            m.name = name + " Instance";
            return m;
        }
    }

    /// <summary>Reading mesh gives this filter its own copy of sharedMesh once, and sharedMesh then names that copy.</summary>
    public class MeshFilter : Component
    {
        [SerializeField] private Mesh m_Mesh;
        private Mesh instance;

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
        public Mesh mesh
        {
            get
            {
                if (m_Mesh != null && m_Mesh == instance) return m_Mesh;
                instance = m_Mesh != null ? m_Mesh.Copy() : new Mesh();
                m_Mesh = instance;
                return instance;
            }
            set { m_Mesh = value; instance = value; }
        }
    }

    public class LensFlare : Behaviour
    {
        [SerializeField] private float m_Brightness = 1f;
        [SerializeField] private float m_FadeSpeed = 3f;

        public float brightness { get { return m_Brightness; } set { m_Brightness = value; } }
        public float fadeSpeed { get { return m_FadeSpeed; } set { m_FadeSpeed = value; } }
    }

    /// <summary>Emission settings as state; no particles are simulated.</summary>
    public class ParticleSystem : Component
    {
        [SerializeField] private float m_EmissionRate = 10f;

        public float emissionRate { get { return m_EmissionRate; } set { m_EmissionRate = Mathf.Max(0f, value); } }
    }

    /// <summary>The quality levels of a default Unity project; the current one starts at "Simple".</summary>
    public sealed class QualitySettings
    {
        private static readonly string[] levels = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        private static int current = 2;

        internal static void ResetState() { current = 2; }

        public static string[] names { get { return (string[])levels.Clone(); } }
        public static int GetQualityLevel() { return current; }
        /// <summary>Out-of-range indices are clamped to the existing levels.</summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { current = Mathf.Clamp(index, 0, levels.Length - 1); }
    }

    public sealed class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Material skybox { get; set; }
        public static float flareStrength { get; set; } = 1f;
        public static float flareFadeSpeed { get; set; } = 3f;

        internal static void ResetState()
        {
            ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
            skybox = null;
            flareStrength = 1f;
            flareFadeSpeed = 3f;
        }
    }
}

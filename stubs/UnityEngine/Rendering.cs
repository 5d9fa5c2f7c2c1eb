// Stand-in for Unity's engine: rendering data (textures, sprites, shaders, materials, meshes),
// renderers, lights and cameras. Nothing is drawn: textures hold pixels, meshes hold their arrays,
// and cameras project points for real.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8, RGB24, RGBA32, ARGB32 }
    public enum RenderTextureFormat { ARGB32, Default }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum CameraClearFlags { Skybox, SolidColor, Depth, Nothing }
    public enum LightType { Spot, Directional, Point }
    public enum LightShadows { None, Hard, Soft }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    public class Texture : Object
    {
        internal Color[] pixels;
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }

        protected Texture() { }
        internal Texture(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }

        /// <summary>
        /// Out-of-range coordinates are always clamped, whatever wrapMode says; Unity's GetPixel
        /// repeats them when the wrap mode is Repeat.
        /// </summary>
        internal Color Pixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
    }

    public class Texture2D : Texture
    {
        private static Texture2D white;

        /// <summary>
        /// The format and mip flag are ignored and every pixel keeps a full-precision Color, so an
        /// RGB24 texture keeps alpha and values are not rounded to 8 bits as they are in Unity.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : base(width, height) { }

        public static Texture2D whiteTexture
        {
            get
            {
                if (white == null)
                {
                    white = new Texture2D(4, 4, TextureFormat.RGBA32, false) { name = "UnityWhite" };
                    Array.Fill(white.pixels, Color.white);
                }
                return white;
            }
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }

        public Color GetPixel(int x, int y) => Pixel(x, y);
        public void Apply() { }

        // Copies from RenderTexture.active (blank when there is none).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            // Where this writes Color.clear for a missing render texture, Unity reads from the
            // screen instead.
            RenderTexture rt = RenderTexture.active;
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                    SetPixel(destX + i, destY + j, rt == null ? Color.clear : rt.Pixel((int)source.x + i, (int)source.y + j));
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public int depth { get; }
        public RenderTextureFormat format { get; }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : base(width, height)
        {
            this.depth = depth;
            this.format = format;
        }

        /// <summary>
        /// Each call makes a new texture, and ReleaseTemporary destroys it at once; Unity keeps
        /// released temporaries in a pool and may hand back the same one.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) => new RenderTexture(width, height, depthBuffer, format);
        public static void ReleaseTemporary(RenderTexture temp) => Destroy(temp);

        internal void Fill(Color c) => Array.Fill(pixels, c);
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot };
    }

    public class Shader : Object
    {
        private static readonly string[] builtIn = { "Legacy Shaders/Diffuse", "Standard", "Unlit/Texture", "Sprites/Default" };

        // The names Find resolves; a host may remove some to take shaders away.
        public static HashSet<string> Available = new HashSet<string>(builtIn);

        /// <summary>
        /// Each successful call makes a new Shader, so two finds of one name give unequal objects;
        /// Unity returns the same loaded shader.
        /// </summary>
        public static Shader Find(string name) => Available.Contains(name) ? new Shader { name = name } : null;

        internal static void ResetAvailable() => Available = new HashSet<string>(builtIn);
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
        /// <summary>
        /// Answers from the property name alone, whatever the shader; Unity checks whether the
        /// material's shader has the property.
        /// </summary>
        public bool HasProperty(string property) => property == "_Color" || property == "_MainTex";
    }

    public class Mesh : Object
    {
        private readonly List<Vector3> verts = new List<Vector3>(), norms = new List<Vector3>();
        private readonly List<Vector2> uv0 = new List<Vector2>();
        private readonly List<List<int>> subMeshes = new List<List<int>> { new List<int>() };

        public Bounds bounds { get; set; }
        public int vertexCount => verts.Count;
        public Vector3[] vertices => verts.ToArray();
        public Vector3[] normals => norms.ToArray();
        public Vector2[] uv => uv0.ToArray();

        public int subMeshCount
        {
            get => subMeshes.Count;
            set
            {
                while (subMeshes.Count < value) subMeshes.Add(new List<int>());
                if (value >= 0 && subMeshes.Count > value) subMeshes.RemoveRange(value, subMeshes.Count - value);
            }
        }

        public void SetVertices(List<Vector3> inVertices) { verts.Clear(); verts.AddRange(inVertices); }
        public void SetNormals(List<Vector3> inNormals) { norms.Clear(); norms.AddRange(inNormals); }

        public void SetUVs(int channel, List<Vector2> uvs)
        {
            // Only channel 0 is kept.
            if (channel != 0) return;
            uv0.Clear();
            uv0.AddRange(uvs);
        }

        /// <summary>
        /// Bounds are left as they were; Unity's SetTriangles recalculates them by default, so here
        /// RecalculateBounds must run before bounds or Renderer.bounds is read.
        /// </summary>
        public void SetTriangles(List<int> triangles, int submesh)
        {
            // As in Unity, bad triangles are reported and not set.
            string bad = submesh < 0 || submesh >= subMeshes.Count ? "submesh " + submesh + " out of range"
                : triangles.Count % 3 != 0 ? "index count " + triangles.Count + " is not a multiple of 3"
                : triangles.Exists(i => i < 0 || i >= verts.Count) ? "an index refers past the " + verts.Count + " vertices" : null;
            if (bad != null) { Console.Error.WriteLine("[Error  : Unity] Failed setting triangles of mesh " + name + ": " + bad); return; }
            subMeshes[submesh] = new List<int>(triangles);
        }

        public int[] GetTriangles(int submesh) => subMeshes[submesh].ToArray();

        public void RecalculateBounds()
        {
            if (verts.Count == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
            Bounds b = new Bounds(verts[0], Vector3.zero);
            foreach (Vector3 v in verts) b.Encapsulate(v);
            bounds = b;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Renderer : Component
    {
        private Material[] materials = new Material[0];

        public bool enabled { get; set; } = true;
        public Material[] sharedMaterials { get => (Material[])materials.Clone(); set => materials = value != null ? (Material[])value.Clone() : new Material[0]; }
        public Material material
        {
            // Returns the shared material itself; Unity's material getter makes a copy for this
            // renderer on first use.
            get => materials.Length > 0 ? materials[0] : null;
            set { if (materials.Length == 0) materials = new Material[1]; materials[0] = value; }
        }

        // The mesh's bounds on this object, carried to world space as an axis-aligned box.
        public Bounds bounds
        {
            get
            {
                MeshFilter mf = GetComponent<MeshFilter>();
                if (mf == null || mf.sharedMesh == null) return new Bounds(transform.position, Vector3.zero);
                Bounds local = mf.sharedMesh.bounds;
                Bounds world = new Bounds(transform.TransformPoint(local.min), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 e = local.extents;
                    Vector3 corner = local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                    world.Encapsulate(transform.TransformPoint(corner));
                }
                return world;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LODGroup : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float range { get; set; } = 10f;
        public float intensity { get; set; } = 1f;
        public LightShadows shadows { get; set; }
        public int cullingMask { get; set; } = -1;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public CameraClearFlags clearFlags { get; set; }
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public int cullingMask { get; set; } = -1;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public RenderTexture targetTexture { get; set; }

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;

        // Draws nothing; a solid-colour clear does reach the target texture.
        public void Render()
        {
            if (clearFlags == CameraClearFlags.SolidColor && targetTexture != null) targetTexture.Fill(backgroundColor);
        }

        // Pixels from the bottom left; z is the depth along the camera's forward axis.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float w = pixelWidth, h = pixelHeight, aspect = w / h;
            float halfH = orthographic ? orthographicSize : v.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3((v.x / (halfH * aspect) * 0.5f + 0.5f) * w, (v.y / halfH * 0.5f + 0.5f) * h, v.z);
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

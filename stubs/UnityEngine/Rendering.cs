// Stand-in for the engine's renderer side: cameras, textures, materials, shaders, GL, lights,
// meshes and sprites keep their state and draw nothing; Camera.Render sends OnPostRender.
// WWW reads a file or a loopback URL and makes a texture of a PNG's size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// Nothing is rendered, so the pixels read are blank.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
		public static void ReleaseTemporary(RenderTexture temp) { Object.Destroy(temp); }
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public RenderTexture targetTexture;

		/// <summary>
		/// The first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }

		/// <summary>
		/// Draws nothing; the camera's scripts get OnPostRender.
		/// </summary>
		public void Render() { gameObject.SendMessage("OnPostRender"); }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		public Shader shader;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; }
		public void SetColor(string name, Color color) { m_colors[name] = color; }
		public bool SetPass(int pass) { return true; }
	}

	/// <summary>
	/// Keeps the matrix stack depth and the vertices of the current primitive; draws nothing.
	/// </summary>
	public static class GL
	{
		public const int QUADS = 7;
		static int s_depth;
		static List<Vector3> s_vertices = new List<Vector3>();
		static Matrix4x4 s_matrix;
		public static void PushMatrix() { s_depth++; }
		public static void PopMatrix() { s_depth--; }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { s_vertices.Clear(); }
		public static void End() { }
		public static void TexCoord2(float x, float y) { }
		public static void Vertex3(float x, float y, float z) { s_vertices.Add(new Vector3(x, y, z)); }
		public static void MultMatrix(Matrix4x4 m) { s_matrix = m; }
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public static class RenderSettings
	{
		public static Color ambientSkyColor, ambientEquatorColor, ambientGroundColor;
	}

	public class Mesh : Object
	{
		Vector3[] m_vertices = new Vector3[0];
		internal Vector3 m_min, m_max;
		/// <summary>
		/// A copy each way, as the engine's mesh gives and takes.
		/// </summary>
		public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = (Vector3[])value.Clone(); } }
		public void RecalculateBounds()
		{
			m_min = m_max = m_vertices.Length > 0 ? m_vertices[0] : Vector3.zero;
			foreach (var v in m_vertices)
			{
				m_min = new Vector3(Math.Min(m_min.x, v.x), Math.Min(m_min.y, v.y), Math.Min(m_min.z, v.z));
				m_max = new Vector3(Math.Max(m_max.x, v.x), Math.Max(m_max.y, v.y), Math.Max(m_max.z, v.z));
			}
		}
		internal protected override Object CloneObject()
		{
			var copy = (Mesh)base.CloneObject();
			copy.m_vertices = vertices;
			return copy;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	/// <summary>
	/// Reads a file path, a file:// URL or a loopback http URL in the background.
	/// </summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		HttpClient m_client = new HttpClient();
		Task<byte[]> m_load;
		public WWW(string url)
		{
			m_load = url.StartsWith("http") ? m_client.GetByteArrayAsync(url) : Task.Run(() => File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url));
		}
		public bool isDone { get { return m_load.IsCompleted; } }
		public override bool keepWaiting { get { return !isDone; } }
		public byte[] bytes { get { return m_load.Status == TaskStatus.RanToCompletion ? m_load.Result : new byte[0]; } }
		/// <summary>
		/// The failure's message, or null once the data is in.
		/// </summary>
		public string error { get { return m_load.IsFaulted ? m_load.Exception.InnerException.Message : null; } }
		public void Dispose() { m_client.Dispose(); }

		/// <summary>
		/// A texture of the PNG's size, read from its header (8 x 8 when the data is no PNG).
		/// </summary>
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
				Func<int, int> be = i => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
				return png ? new Texture2D(be(16), be(20)) : new Texture2D(8, 8);
			}
		}
	}
}

// Stand-in of the Unity engine (UnityEngine): Renderer and its kinds, MeshFilter, Mesh: blank, they keep the values
// set on them and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Renderer : Component
	{
		Material[] m_Materials = new Material[0];
		bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		/// <summary>
		/// True whenever the renderer is enabled and its object is active in the hierarchy, unlike
		/// Unity's isVisible, which also needs some camera to render it.
		/// </summary>
		public bool isVisible { get { return m_Enabled && (object)gameObject != null && gameObject.activeInHierarchy; } }
		/// <summary>
		/// A zero-size box at the object's position, unlike Unity, which bounds the rendered
		/// geometry in world space.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }
		public bool receiveShadows { get; set; } = true;
		public bool castShadows { get; set; } = true;
		public int lightmapIndex { get; set; } = -1;
		public Vector4 lightmapScaleOffset { get; set; }
		public bool isPartOfStaticBatch { get { return false; } }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials.Length == 0) m_Materials = new Material[1];
				m_Materials[0] = value;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		// The engine gives the renderer its own copy of a shared material on first use.
		public Material material
		{
			get
			{
				if (m_Materials.Length == 0) return null;
				if ((object)m_Materials[0] != null && !m_Instanced.Contains(m_Materials[0]))
				{
					Material copy = new Material(m_Materials[0]);
					copy.name = m_Materials[0].name + " (Instance)";
					m_Materials[0] = copy;
					m_Instanced.Add(copy);
				}
				return m_Materials[0];
			}
			set
			{
				sharedMaterial = value;
				if ((object)value != null) m_Instanced.Add(value);
			}
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < m_Materials.Length; i++)
				{
					if ((object)m_Materials[i] == null || m_Instanced.Contains(m_Materials[i])) continue;
					Material copy = new Material(m_Materials[i]);
					copy.name = m_Materials[i].name + " (Instance)";
					m_Materials[i] = copy;
					m_Instanced.Add(copy);
				}
				return (Material[])m_Materials.Clone();
			}
			set
			{
				m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
				foreach (Material m in m_Materials) if ((object)m != null) m_Instanced.Add(m);
			}
		}

		readonly HashSet<Material> m_Instanced = new HashSet<Material>();

		MaterialPropertyBlock m_PropertyBlock;
		public void SetPropertyBlock(MaterialPropertyBlock properties) { m_PropertyBlock = properties; }
		/// <summary>
		/// Leaves dest unchanged, unlike Unity, which copies the renderer's property block into it.
		/// </summary>
		public void GetPropertyBlock(MaterialPropertyBlock dest) { }
	}

	public partial class MeshRenderer : Renderer { }

	public partial class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }
		public SkinQuality quality { get; set; }
		public bool updateWhenOffscreen { get; set; }
		public Bounds localBounds { get; set; }
	}

	public partial class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public bool autodestruct { get; set; }
		public void Clear() { }
	}

	public partial class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[0];

		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public bool useWorldSpace { get; set; } = true;

		public int positionCount
		{
			get { return m_Positions.Length; }
			set { System.Array.Resize(ref m_Positions, value < 0 ? 0 : value); }
		}

		public void SetVertexCount(int count) { positionCount = count; }
		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
		public Vector3 GetPosition(int index) { return m_Positions[index]; }
		public void SetPositions(Vector3[] positions) { m_Positions = (Vector3[])positions.Clone(); }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public partial class ParticleSystemRenderer : Renderer { }

	public sealed partial class MeshFilter : Component
	{
		Mesh m_Mesh;
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }

		public Mesh mesh
		{
			get
			{
				if ((object)m_Mesh == null) m_Mesh = new Mesh();
				return m_Mesh;
			}
			set { m_Mesh = value; }
		}
	}

	public sealed partial class Mesh : Object
	{
		public Mesh() { }

		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector4[] tangents { get; set; } = new Vector4[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector2[] uv2 { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public Color32[] colors32 { get; set; } = new Color32[0];
		public int[] triangles { get; set; } = new int[0];
		public int vertexCount { get { return vertices.Length; } }
		public int subMeshCount { get; set; } = 1;
		public Bounds bounds { get; set; }

		public void Clear() { Clear(true); }

		public void Clear(bool keepVertexLayout)
		{
			vertices = new Vector3[0];
			normals = new Vector3[0];
			tangents = new Vector4[0];
			uv = new Vector2[0];
			uv2 = new Vector2[0];
			colors = new Color[0];
			colors32 = new Color32[0];
			triangles = new int[0];
		}

		public void RecalculateBounds()
		{
			if (vertices.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}

		/// <summary>
		/// Does nothing here, unlike Unity, which computes normals from the triangles and vertices.
		/// </summary>
		public void RecalculateNormals() { }
		public void MarkDynamic() { }
		public void UploadMeshData(bool markNoLongerReadable) { }
		/// <summary>
		/// The submesh index is ignored, so all submeshes share one triangle list, unlike Unity,
		/// which keeps one list per submesh.
		/// </summary>
		public void SetTriangles(int[] triangles, int submesh) { this.triangles = triangles; }
		public int[] GetTriangles(int submesh) { return triangles; }
	}

	public enum SkinQuality
	{
		Auto = 0,
		Bone1 = 1,
		Bone2 = 2,
		Bone4 = 4
	}
}

// Stand-in of the Unity engine (UnityEngine): Shader, Material, MaterialPropertyBlock, ShaderVariantCollection:
// they keep the values set on them; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed partial class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		static readonly Dictionary<string, int> s_PropertyIds = new Dictionary<string, int>();

		/// <summary>
		/// Never null for a non-null name: an unknown name makes and caches a new Shader, where
		/// Unity returns null for a shader it can't find.
		/// </summary>
		public static Shader Find(string name)
		{
			if (name == null) return null;
			Shader s;
			if (!s_Shaders.TryGetValue(name, out s) || !s)
			{
				s = new Shader();
				s.name = name;
				s_Shaders[name] = s;
			}
			return s;
		}

		public static int PropertyToID(string name)
		{
			int id;
			if (!s_PropertyIds.TryGetValue(name, out id))
			{
				id = s_PropertyIds.Count + 1;
				s_PropertyIds[name] = id;
			}
			return id;
		}

		internal static string NameOfID(int id)
		{
			foreach (KeyValuePair<string, int> pair in s_PropertyIds)
				if (pair.Value == id) return pair.Key;
			return "#" + id;
		}

		public bool isSupported { get { return true; } }
		public int maximumLOD { get; set; }
		public static int globalMaximumLOD { get; set; }
		/// <summary>
		/// Fixed at 2000 here; Unity reads the queue the shader declares.
		/// </summary>
		public int renderQueue { get { return 2000; } }

		public static void SetGlobalFloat(string name, float value) { }
		public static void SetGlobalVector(string name, Vector4 value) { }
		public static void SetGlobalColor(string name, Color value) { }
		public static void SetGlobalTexture(string name, Texture value) { }
		public static void WarmupAllShaders() { }
	}

	public partial class Material : Object
	{
		readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

		public Material(Shader shader)
		{
			this.shader = shader;
			if ((object)shader != null) name = shader.name;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			renderQueue = source.renderQueue;
			m_Values = new Dictionary<string, object>(source.m_Values);
		}

		public Material(string contents)
		{
			name = contents;
			shader = Shader.Find(contents);
		}

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public string[] shaderKeywords { get; set; } = new string[0];
		/// <summary>
		/// Always 1; Unity gives the shader's pass count.
		/// </summary>
		public int passCount { get { return 1; } }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		T Get<T>(string name, T fallback)
		{
			object v;
			if (name != null && m_Values.TryGetValue(name, out v) && v is T) return (T)v;
			return fallback;
		}

		/// <summary>
		/// True only for names already set on this material; Unity checks the properties the shader
		/// declares.
		/// </summary>
		public bool HasProperty(string name) { return name != null && m_Values.ContainsKey(name); }
		public bool HasProperty(int nameID) { return HasProperty(Shader.NameOfID(nameID)); }

		public void SetFloat(string name, float value) { m_Values[name] = value; }
		public void SetFloat(int nameID, float value) { SetFloat(Shader.NameOfID(nameID), value); }
		public float GetFloat(string name) { return Get(name, 0f); }
		public float GetFloat(int nameID) { return GetFloat(Shader.NameOfID(nameID)); }
		public void SetInt(string name, int value) { m_Values[name] = (float)value; }
		public int GetInt(string name) { return (int)Get(name, 0f); }
		public void SetColor(string name, Color value) { m_Values[name] = value; }
		public void SetColor(int nameID, Color value) { SetColor(Shader.NameOfID(nameID), value); }
		public Color GetColor(string name) { return Get(name, name == "_Color" ? Color.white : Color.clear); }
		public Color GetColor(int nameID) { return GetColor(Shader.NameOfID(nameID)); }
		public void SetVector(string name, Vector4 value) { m_Values[name] = value; }
		public void SetVector(int nameID, Vector4 value) { SetVector(Shader.NameOfID(nameID), value); }
		public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
		public Vector4 GetVector(int nameID) { return GetVector(Shader.NameOfID(nameID)); }
		public void SetTexture(string name, Texture value) { m_Values[name] = value; }
		public void SetTexture(int nameID, Texture value) { SetTexture(Shader.NameOfID(nameID), value); }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public Texture GetTexture(int nameID) { return GetTexture(Shader.NameOfID(nameID)); }
		public void SetTextureOffset(string name, Vector2 value) { m_Values[name + "_ST_Offset"] = value; }
		public Vector2 GetTextureOffset(string name) { return Get(name + "_ST_Offset", Vector2.zero); }
		public void SetTextureScale(string name, Vector2 value) { m_Values[name + "_ST_Scale"] = value; }
		public Vector2 GetTextureScale(string name) { return Get(name + "_ST_Scale", Vector2.one); }
		public void SetMatrix(string name, Matrix4x4 value) { m_Values[name] = value; }
		public Matrix4x4 GetMatrix(string name) { return Get(name, Matrix4x4.identity); }
		public bool SetPass(int pass) { return true; }
		/// <summary>
		/// Keywords are not recorded, so IsKeywordEnabled is always false; in Unity it is true
		/// after EnableKeyword.
		/// </summary>
		public void EnableKeyword(string keyword) { }
		public void DisableKeyword(string keyword) { }
		public bool IsKeywordEnabled(string keyword) { return false; }
		public void CopyPropertiesFromMaterial(Material mat) { foreach (KeyValuePair<string, object> pair in mat.m_Values) m_Values[pair.Key] = pair.Value; }
	}

	public sealed partial class MaterialPropertyBlock
	{
		readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

		public bool isEmpty { get { return m_Values.Count == 0; } }
		public void Clear() { m_Values.Clear(); }
		public void SetFloat(string name, float value) { m_Values[name] = value; }
		public void SetFloat(int nameID, float value) { SetFloat(Shader.NameOfID(nameID), value); }
		public void SetVector(string name, Vector4 value) { m_Values[name] = value; }
		public void SetVector(int nameID, Vector4 value) { SetVector(Shader.NameOfID(nameID), value); }
		public void SetColor(string name, Color value) { m_Values[name] = value; }
		public void SetTexture(string name, Texture value) { m_Values[name] = value; }
		public float GetFloat(string name) { object v; return m_Values.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		public Vector4 GetVector(string name) { object v; return m_Values.TryGetValue(name, out v) && v is Vector4 ? (Vector4)v : Vector4.zero; }
	}

	public sealed partial class ShaderVariantCollection : Object
	{
		public bool isWarmedUp { get; private set; }
		public int shaderCount { get { return 0; } }
		public int variantCount { get { return 0; } }
		/// <summary>
		/// Only sets the flag; Unity compiles the collection's shader variants.
		/// </summary>
		public void WarmUp() { isWarmedUp = true; }
		public void Clear() { }
	}
}

// Stand-in of the Unity engine (UnityEngine): Resources, loads from Assets/Resources (a text file gives a
// TextAsset; art and prefabs that are missing give a blank placeholder of the asked type).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed partial class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt", ".md" };
		static readonly string[] s_TextureExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".tif", ".exr" };
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		static string ResourcesFolder { get { return Path.Combine(Application.dataPath, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			if (systemTypeInstance == null) systemTypeInstance = typeof(Object);
			string key = path + "|" + systemTypeInstance.FullName;
			Object cached;
			if (s_Loaded.TryGetValue(key, out cached) && cached) return cached;
			Object asset = LoadFromFile(path, systemTypeInstance) ?? Placeholder(path, systemTypeInstance);
			if ((object)asset != null) s_Loaded[key] = asset;
			return asset;
		}

		static Object LoadFromFile(string path, Type type)
		{
			string folder = ResourcesFolder;
			string basePath = Path.Combine(folder, path.Replace('\\', '/'));
			string dir = Path.GetDirectoryName(basePath);
			if (dir == null || !Directory.Exists(dir)) return null;
			string fileName = Path.GetFileName(basePath);
			foreach (string file in Directory.GetFiles(dir, fileName + ".*"))
			{
				if (file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
				if (Path.GetFileNameWithoutExtension(file) != fileName) continue;
				string ext = Path.GetExtension(file).ToLowerInvariant();
				Object asset = null;
				if (Array.IndexOf(s_TextExtensions, ext) >= 0)
				{
					asset = new TextAsset(File.ReadAllBytes(file));
				}
				else if (Array.IndexOf(s_TextureExtensions, ext) >= 0)
				{
					Texture2D tex = new Texture2D(2, 2);
					tex.LoadImage(File.ReadAllBytes(file));
					asset = tex;
				}
				else if (ext == ".prefab")
				{
					asset = new GameObject(fileName, true);
				}
				else
				{
					asset = Placeholder(path, type == typeof(Object) ? typeof(TextAsset) : type);
				}
				if ((object)asset == null) continue;
				asset.name = fileName;
				if (type.IsInstanceOfType(asset)) return asset;
			}
			return null;
		}

		// Missing art and prefabs: a blank object of the asked type (a GameObject when no type is asked);
		// missing text and data: null.
		static Object Placeholder(string path, Type type)
		{
			string name = Path.GetFileName(path.Replace('\\', '/'));
			if (type == typeof(Object) || type == typeof(GameObject)) return new GameObject(name, true);
			if (type == typeof(TextAsset) || type.IsAbstract || typeof(Component).IsAssignableFrom(type)) return null;
			if (!typeof(Object).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null) return null;
			Object o = (Object)Activator.CreateInstance(type);
			o.name = name;
			return o;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> list = new List<Object>();
			string dir = Path.Combine(ResourcesFolder, path ?? string.Empty);
			if (!Directory.Exists(dir)) return list.ToArray();
			HashSet<string> names = new HashSet<string>();
			foreach (string file in Directory.GetFiles(dir))
			{
				if (file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
				string name = Path.GetFileNameWithoutExtension(file);
				if (!names.Add(name)) continue;
				Object o = LoadFromFile(Path.Combine(path ?? string.Empty, name).Replace('\\', '/'), systemTypeInstance);
				if ((object)o != null) list.Add(o);
			}
			return list.ToArray();
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			Object[] all = LoadAll(path, typeof(T));
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
			return result;
		}

		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }

		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }

		public static ResourceRequest LoadAsync(string path, Type type)
		{
			ResourceRequest request = new ResourceRequest();
			request.m_Asset = Load(path, type);
			request.Finish();
			return request;
		}

		public static Object[] FindObjectsOfTypeAll(Type type) { return SceneState.FindObjectsOfType(type, true, false); }

		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			Object[] all = FindObjectsOfTypeAll(typeof(T));
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
			return result;
		}

		public static void UnloadAsset(Object assetToUnload) { }

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.Finish();
			return op;
		}
	}

	public partial class ResourceRequest : AsyncOperation
	{
		internal Object m_Asset;
		public Object asset { get { return m_Asset; } }
	}
}

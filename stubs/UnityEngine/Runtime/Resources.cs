// Stand-in of the Unity engine (UnityEngine): Resources, loads from Assets/Resources: a text file gives a TextAsset,
// an image a Texture2D, a .prefab file a blank GameObject to instantiate; art asked by type that is missing gives a
// blank placeholder of that type.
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
			// A missing file of an art type gives a blank object of that type here (see
			// Placeholder); Unity returns null for any asset it cannot find.
			Object asset = LoadFromFile(path, systemTypeInstance) ?? Placeholder(path, systemTypeInstance);
			if ((object)asset != null) s_Loaded[key] = asset;
			return asset;
		}

		// The folder of a Resources path, its names matched without regard to case as the engine does.
		static string FindFolder(string folder, string[] parts, int count)
		{
			string dir = folder;
			for (int i = 0; i < count; i++)
			{
				if (parts[i].Length == 0) continue;
				string found = null;
				if (!Directory.Exists(dir)) return null;
				foreach (string d in Directory.GetDirectories(dir))
				{
					if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase))
					{
						found = d;
						break;
					}
				}
				if (found == null) return null;
				dir = found;
			}
			return Directory.Exists(dir) ? dir : null;
		}

		static Object LoadFromFile(string path, Type type)
		{
			string[] parts = path.Replace('\\', '/').Split('/');
			string dir = FindFolder(ResourcesFolder, parts, parts.Length - 1);
			if (dir == null) return null;
			string fileName = parts[parts.Length - 1];
			foreach (string file in Directory.GetFiles(dir))
			{
				if (file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
				if (!string.Equals(Path.GetFileNameWithoutExtension(file), fileName, StringComparison.OrdinalIgnoreCase)) continue;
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
					// A .prefab gives an empty GameObject that only PrefabContent.fill gives
					// content; Unity loads the components and children saved in the prefab.
					asset = new GameObject(fileName, true);
					PrefabContent.Fill((GameObject)asset, path);
				}
				else
				{
					asset = Placeholder(path, type == typeof(Object) ? TypeOfExtension(ext) : type);
				}
				if ((object)asset == null) continue;
				asset.name = fileName;
				if (type.IsInstanceOfType(asset)) return asset;
			}
			return null;
		}

		static Type TypeOfExtension(string ext)
		{
			switch (ext)
			{
				case ".mat": return typeof(Material);
				case ".shader": return typeof(Shader);
				case ".controller": return typeof(RuntimeAnimatorController);
				case ".overridecontroller": return typeof(AnimatorOverrideController);
				case ".anim": return typeof(AnimationClip);
				case ".ttf":
				case ".otf":
				case ".fontsettings": return typeof(Font);
				case ".wav":
				case ".mp3":
				case ".ogg": return typeof(AudioClip);
				case ".shadervariants": return typeof(ShaderVariantCollection);
				default: return typeof(Object);
			}
		}

		// What is not there: null when no type or a GameObject or TextAsset is asked (the callers test for null);
		// a blank object of the asked art type (Shader, Texture, ShaderVariantCollection...) otherwise.
		static Object Placeholder(string path, Type type)
		{
			string name = Path.GetFileName(path.Replace('\\', '/'));
			if (type == typeof(Object) || type == typeof(GameObject) || type == typeof(TextAsset)) return null;
			if (type.IsAbstract || typeof(Component).IsAssignableFrom(type)) return null;
			if (type == typeof(Material)) return new Material((Shader)null) { name = name };
			if (!typeof(Object).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null) return null;
			Object o = (Object)Activator.CreateInstance(type);
			o.name = name;
			return o;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> list = new List<Object>();
			string[] parts = (path ?? string.Empty).Replace('\\', '/').Split('/');
			string dir = FindFolder(ResourcesFolder, parts, parts.Length);
			if (dir == null) return list.ToArray();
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
			// The load runs at once and the request is finished before it is returned; in Unity
			// LoadAsync loads in the background over later frames.
			request.m_Asset = Load(path, type);
			request.Finish();
			return request;
		}

		/// <summary>
		/// Only objects of the scene are searched here, inactive ones included; Unity also returns
		/// loaded assets.
		/// </summary>
		public static Object[] FindObjectsOfTypeAll(Type type) { return SceneState.FindObjectsOfType(type, true, false); }

		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			Object[] all = FindObjectsOfTypeAll(typeof(T));
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
			return result;
		}

		/// <summary>
		/// UnloadAsset and UnloadUnusedAssets free nothing here, and the operation comes back
		/// finished; in Unity they free asset memory.
		/// </summary>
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

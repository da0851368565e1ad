// Stand-in of the Unity engine (UnityEngine): AssetBundle, a bundle file that is opened when it exists; the assets
// asked from it are blank placeholders named as asked.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public partial class AssetBundle : Object
	{
		static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();
		readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();

		public bool isStreamedSceneAssetBundle { get { return false; } }
		public Object mainAsset { get { return null; } }

		static AssetBundle Open(string name)
		{
			AssetBundle bundle = new AssetBundle();
			bundle.name = name;
			s_Loaded.Add(bundle);
			return bundle;
		}

		public static AssetBundle LoadFromFile(string path) { return LoadFromFile(path, 0u, 0ul); }
		public static AssetBundle LoadFromFile(string path, uint crc) { return LoadFromFile(path, crc, 0ul); }

		/// <summary>
		/// Only the file's existence is checked: its content is never read, and crc and offset are
		/// ignored, so a corrupt or mismatched bundle still opens here, where Unity would fail the
		/// load.
		/// </summary>
		public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				Debug.LogError("Unable to open archive file: " + path);
				return null;
			}
			return Open(Path.GetFileName(path));
		}

		public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return LoadFromFileAsync(path, 0u, 0ul); }
		public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc) { return LoadFromFileAsync(path, crc, 0ul); }

		/// <summary>
		/// The bundle is loaded at once, before the request is returned, where Unity loads it in
		/// the background over later frames.
		/// </summary>
		public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc, ulong offset)
		{
			AssetBundleCreateRequest request = new AssetBundleCreateRequest();
			request.m_Bundle = LoadFromFile(path, crc, offset);
			request.Finish();
			return request;
		}

		public static AssetBundle LoadFromMemory(byte[] binary) { return LoadFromMemory(binary, 0u); }

		/// <summary>
		/// The bytes are never read: any non-empty array gives a bundle named "memory", where Unity
		/// would reject data that is not a bundle.
		/// </summary>
		public static AssetBundle LoadFromMemory(byte[] binary, uint crc)
		{
			if (binary == null || binary.Length == 0) return null;
			return Open("memory");
		}

		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return LoadFromMemoryAsync(binary, 0u); }

		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary, uint crc)
		{
			AssetBundleCreateRequest request = new AssetBundleCreateRequest();
			request.m_Bundle = LoadFromMemory(binary, crc);
			request.Finish();
			return request;
		}

		public static AssetBundle[] GetAllLoadedAssetBundles() { return s_Loaded.ToArray(); }

		public static void UnloadAllAssetBundles(bool unloadAllObjects)
		{
			foreach (AssetBundle b in s_Loaded.ToArray()) b.Unload(unloadAllObjects);
		}

		/// <summary>
		/// This always answers true, where Unity answers only for assets the bundle holds.
		/// </summary>
		public bool Contains(string name) { return true; }

		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

		/// <summary>
		/// Any name gives a blank placeholder of the asked type, cached by name and type, where
		/// Unity gives null for an asset the bundle lacks. For example, "ui/Panel.prefab" gives an
		/// empty GameObject named "Panel", and a component type gives null.
		/// </summary>
		public Object LoadAsset(string name, Type type)
		{
			if (name == null) return null;
			if (type == null) type = typeof(Object);
			string key = name + "|" + type.FullName;
			Object asset;
			if (m_Assets.TryGetValue(key, out asset) && asset) return asset;
			string shortName = Path.GetFileNameWithoutExtension(name);
			// A manifest bundle holds its manifest under this name.
			if (type == typeof(Object) && shortName == "AssetBundleManifest") type = typeof(AssetBundleManifest);
			if (type == typeof(Object) || type == typeof(GameObject))
			{
				asset = new GameObject(shortName, true);
				PrefabContent.Fill((GameObject)asset, name);
			}
			else if (typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) asset = null;
			else
			{
				asset = (Object)Activator.CreateInstance(type);
				asset.name = shortName;
			}
			if ((object)asset != null) m_Assets[key] = asset;
			return asset;
		}

		public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }
		public AssetBundleRequest LoadAssetAsync<T>(string name) { return LoadAssetAsync(name, typeof(T)); }

		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			AssetBundleRequest request = new AssetBundleRequest();
			request.m_Asset = LoadAsset(name, type);
			request.Finish();
			return request;
		}

		/// <summary>
		/// These lists are always empty here, unlike Unity's.
		/// </summary>
		public Object[] LoadAllAssets() { return new Object[0]; }
		public T[] LoadAllAssets<T>() where T : Object { return new T[0]; }
		public string[] GetAllAssetNames() { return new string[0]; }
		public string[] GetAllScenePaths() { return new string[0]; }

		public void Unload(bool unloadAllLoadedObjects)
		{
			s_Loaded.Remove(this);
			if (unloadAllLoadedObjects)
				foreach (Object o in m_Assets.Values) if (o) DestroyImmediate(o);
			m_Assets.Clear();
		}
	}

	public partial class AssetBundleCreateRequest : AsyncOperation
	{
		internal AssetBundle m_Bundle;
		public AssetBundle assetBundle { get { return m_Bundle; } }
	}

	public partial class AssetBundleRequest : AsyncOperation
	{
		internal Object m_Asset;
		public Object asset { get { return m_Asset; } }
		public Object[] allAssets { get { return (object)m_Asset == null ? new Object[0] : new[] { m_Asset }; } }
	}

	public partial class AssetBundleManifest : Object
	{
		public string[] GetAllAssetBundles() { return new string[0]; }
		public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
		public string[] GetDirectDependencies(string assetBundleName) { return new string[0]; }
		public Hash128 GetAssetBundleHash(string assetBundleName) { return new Hash128(); }
	}

	public partial struct Hash128
	{
		public bool isValid { get { return false; } }
		public override string ToString() { return "00000000000000000000000000000000"; }
	}
}

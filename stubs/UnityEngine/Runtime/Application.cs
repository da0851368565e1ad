// Stand-in of the Unity engine (UnityEngine): Application, the paths of the project, the platform (the editor's, until
// the host says it is a built player, as Player does), Quit, and scene loading by name (see Runtime/Scene.cs).
using System;
using System.IO;

namespace UnityEngine
{
	public sealed partial class Application
	{
		// Environment variable that moves persistentDataPath (PlayerPrefs and the game's saved files).
		public const string PersistentDataPathVariable = "UNITY_PERSISTENT_DATA_PATH";

		static string s_ProjectRoot;
		static string s_PersistentDataPath;
		static string s_PersistentDataPathSource;

		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;

		[Obsolete("use logMessageReceived")]
		public static void RegisterLogCallback(LogCallback handler) { logMessageReceived += handler; }
		[Obsolete("use logMessageReceivedThreaded")]
		public static void RegisterLogCallbackThreaded(LogCallback handler) { logMessageReceivedThreaded += handler; }

		internal static void OnLog(string condition, string stackTrace, LogType type)
		{
			LogCallback h = logMessageReceived;
			if (h != null) h(condition, stackTrace, type);
			h = logMessageReceivedThreaded;
			if (h != null) h(condition, stackTrace, type);
		}

		internal static bool s_QuitRequested;

		// True as in the editor; a built player (Player) sets it false before it loads its scene.
		public static bool isEditor { get; set; } = true;
		/// <summary>
		/// Always true, even while isEditor is true, unlike the Unity editor, where it is false
		/// outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return false; } }
		public static bool isConsolePlatform { get { return false; } }
		/// <summary>
		/// Always true, unlike Unity, which reports whether the player window has focus.
		/// </summary>
		public static bool isFocused { get { return true; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static ThreadPriority backgroundLoadingPriority { get; set; }
		public static string version { get; set; } = "1.0";
		public static string identifier { get; set; } = "com.DefaultCompany.Game";
		public static string bundleIdentifier { get { return identifier; } }
		public static string companyName { get; set; } = "DefaultCompany";
		public static string productName { get; set; } = "Game";
		public static string unityVersion { get { return "2017.4.0f1"; } }
		public static string absoluteURL { get { return string.Empty; } }
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows()) return isEditor ? RuntimePlatform.WindowsEditor : RuntimePlatform.WindowsPlayer;
				if (OperatingSystem.IsMacOS()) return isEditor ? RuntimePlatform.OSXEditor : RuntimePlatform.OSXPlayer;
				return isEditor ? RuntimePlatform.LinuxEditor : RuntimePlatform.LinuxPlayer;
			}
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
				// Only four languages are mapped and every other culture gives Unknown, where
				// Unity names many more.
				switch (lang)
				{
					case "zh": return SystemLanguage.Chinese;
					case "en": return SystemLanguage.English;
					case "ja": return SystemLanguage.Japanese;
					case "ko": return SystemLanguage.Korean;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		// The folder holding Assembly-CSharp.csproj or Assets/, found upwards from the current directory or from
		// the program's folder.
		internal static string ProjectRoot
		{
			get
			{
				if (s_ProjectRoot == null)
				{
					s_ProjectRoot = FindRoot(Environment.CurrentDirectory) ?? FindRoot(AppContext.BaseDirectory) ?? Environment.CurrentDirectory;
				}
				return s_ProjectRoot;
			}
		}

		static string FindRoot(string start)
		{
			if (string.IsNullOrEmpty(start)) return null;
			DirectoryInfo dir = new DirectoryInfo(start);
			while (dir != null)
			{
				if (File.Exists(Path.Combine(dir.FullName, "Assembly-CSharp.csproj")) || Directory.Exists(Path.Combine(dir.FullName, "Assets")))
					return dir.FullName;
				dir = dir.Parent;
			}
			return null;
		}

		public static string dataPath { get { return ToUnityPath(Path.Combine(ProjectRoot, "Assets")); } }
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

		// The folder named by UNITY_PERSISTENT_DATA_PATH when it is set (read at each use, so a test can move it),
		// else the engine's usual folder for the company and product under the user's local data.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable(PersistentDataPathVariable);
				if (string.IsNullOrEmpty(path))
				{
					string baseDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
					if (string.IsNullOrEmpty(baseDir)) baseDir = Path.GetTempPath();
					path = Path.Combine(baseDir, "unity3d", companyName, productName);
				}
				if (path != s_PersistentDataPathSource)
				{
					Directory.CreateDirectory(path);
					s_PersistentDataPath = ToUnityPath(Path.GetFullPath(path));
					s_PersistentDataPathSource = path;
				}
				return s_PersistentDataPath;
			}
		}

		public static string temporaryCachePath
		{
			get
			{
				string path = Path.Combine(Path.GetTempPath(), companyName, productName);
				Directory.CreateDirectory(path);
				return ToUnityPath(path);
			}
		}

		static string ToUnityPath(string path) { return path.Replace('\\', '/').TrimEnd('/'); }

		/// <summary>
		/// Only records the request in s_QuitRequested and nothing exits here, unlike a Unity
		/// player, which shuts down.
		/// </summary>
		public static void Quit() { s_QuitRequested = true; }

		/// <summary>
		/// Logs the URL instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		/// <summary>
		/// Always true for any name or index, with no check that the scene exists as Unity makes.
		/// </summary>
		public static bool CanStreamedLevelBeLoaded(string levelName) { return true; }
		public static bool CanStreamedLevelBeLoaded(int levelIndex) { return true; }

		[Obsolete("use SceneManager.LoadScene")]
		public static void LoadLevel(string name) { SceneState.RequestLoad(name, false); }
		[Obsolete("use SceneManager.LoadScene")]
		public static void LoadLevel(int index) { SceneState.RequestLoad(SceneState.NameOfIndex(index), false); }
		[Obsolete("use SceneManager.LoadScene")]
		public static void LoadLevelAdditive(string name) { SceneState.RequestLoad(name, true); }
		[Obsolete("use SceneManager.LoadSceneAsync")]
		public static AsyncOperation LoadLevelAsync(string levelName) { return SceneState.RequestLoad(levelName, false); }
		[Obsolete("use SceneManager.LoadSceneAsync")]
		public static AsyncOperation LoadLevelAsync(int index) { return SceneState.RequestLoad(SceneState.NameOfIndex(index), false); }
		[Obsolete("use SceneManager.GetActiveScene")]
		public static int loadedLevel { get { return SceneState.LoadedIndex; } }
		[Obsolete("use SceneManager.GetActiveScene")]
		public static string loadedLevelName { get { return SceneState.LoadedName; } }
		[Obsolete("use SceneManager")]
		public static bool isLoadingLevel { get { return SceneState.IsLoading; } }
		public static int levelCount { get { return SceneState.SceneCount; } }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
		WebGLPlayer = 17
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum ThreadPriority
	{
		Low = 0,
		BelowNormal = 1,
		Normal = 2,
		High = 4
	}

	public enum SystemLanguage
	{
		Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
		Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
		Greek = 16, Hebrew = 17, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23,
		Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30,
		SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36, Turkish = 37,
		Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42, Hungarian = 18
	}
}

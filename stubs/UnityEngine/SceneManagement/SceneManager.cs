// Stand-in of the Unity engine (UnityEngine.SceneManagement): SceneManager, loads named empty scenes.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public partial class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>
		/// Always 1 in this stub, even after additive loads, whereas Unity counts every scene
		/// loaded at the moment.
		/// </summary>
		public static int sceneCount { get { return 1; } }
		public static int sceneCountInBuildSettings { get { return UnityEngine.SceneState.SceneCount; } }

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			UnityEngine.SceneState.RequestLoad(sceneName, mode == LoadSceneMode.Additive);
		}

		public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
		{
			UnityEngine.SceneState.RequestLoad(UnityEngine.SceneState.NameOfIndex(sceneBuildIndex), mode == LoadSceneMode.Additive);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			return UnityEngine.SceneState.RequestLoad(sceneName, mode == LoadSceneMode.Additive);
		}

		public static Scene GetActiveScene()
		{
			return new Scene(UnityEngine.SceneState.LoadedName, UnityEngine.SceneState.LoadedIndex);
		}

		internal static void OnLoaded(string name, int index, bool additive)
		{
			UnityAction<Scene, LoadSceneMode> h = sceneLoaded;
			if (h != null) h(new Scene(name, index), additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
		}
	}

	public partial struct Scene
	{
		readonly string m_Name;
		readonly int m_BuildIndex;

		internal Scene(string name, int buildIndex)
		{
			m_Name = name;
			m_BuildIndex = buildIndex;
		}

		public string name { get { return m_Name; } }
		public int buildIndex { get { return m_BuildIndex; } }
		public bool isLoaded { get { return m_Name != null; } }
		public bool IsValid() { return m_Name != null; }
	}

	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}
}

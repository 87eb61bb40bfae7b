// Stand-in for the Unity engine: SceneManager, on the same loading machinery as Application.LoadLevel.
using Stubs;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal string m_Name;
		public string name => m_Name;
		public int buildIndex => Engine.SceneIndex(m_Name);
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
		public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.QueueLoad(sceneName, mode == LoadSceneMode.Additive);
		public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Engine.QueueLoad(sceneName, mode == LoadSceneMode.Additive, true);
		public static Scene GetActiveScene() => new Scene { m_Name = Engine.currentScene };
	}
}

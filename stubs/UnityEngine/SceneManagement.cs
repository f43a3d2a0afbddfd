// Stand-ins for UnityEngine.SceneManagement: scene names by build index, as Engine.LoadScene registers them.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetSceneByBuildIndex(int buildIndex) =>
			new Scene { name = World.SceneNames.TryGetValue(buildIndex, out string name) ? name : null };
	}
}

// Stand-in for UnityEngine.SceneManagement: a load takes effect after the current frame, when the
// host's builder for that scene runs; and for UnityEngine.EventSystems, which the scripts only import.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }

		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene (int sceneBuildIndex)
		{
			Engine.pendingScene = sceneBuildIndex;
		}

		public static void LoadScene (string sceneName)
		{
			Engine.pendingScene = Engine.sceneIndex (sceneName);
		}

		public static Scene GetActiveScene ()
		{
			return new Scene { buildIndex = Engine.activeScene, name = Engine.sceneName (Engine.activeScene) };
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
	}
}

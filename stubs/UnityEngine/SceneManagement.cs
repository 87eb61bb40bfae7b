// Stand-in for the Unity engine: the UnityEngine.SceneManagement namespace, which the game imports without using anything from it.
namespace UnityEngine.SceneManagement
{
	internal static class Marker { }
}

// Stand-in for the Unity engine: the UnityEngine.Serialization namespace, which the game imports without using anything from it.
namespace UnityEngine.Serialization
{
	internal static class Marker { }
}

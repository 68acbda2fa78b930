// Stand-in for the Unity engine: the UnityEngine.Networking namespace, which the project's files import
// (ConnectControl.6.cs) without calling anything in it.
namespace UnityEngine.Networking
{
	public class UnityWebRequest
	{
	}
}

// Stand-in for the Unity engine: the UnityEngine.Networking namespace, which the project's files import
// (ConnectControl.Commands.cs) without calling anything in it.
namespace UnityEngine.Networking
{
	public class UnityWebRequest
	{
	}
}

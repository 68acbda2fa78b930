// Stand-in for Photon Unity Networking's PhotonView, PhotonPlayer and PunRPC (the room-match service's client).
// An RPC to All runs the view's [PunRPC] methods on this client; the other players of a room are
// not in this process, so what is sent to them (to All or Others) is kept in Sent, in order, and
// reaches no one here.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public class PhotonPlayer
{
	// The actor number in the current room; -1 outside one.
	public int ID = -1;
}

public class PhotonView : MonoBehaviour
{
	public int ownerId;
	// The view's id in the room: its owner's actor number times 1000 plus a number of its own.
	public int viewID;

	// What this client has sent to the other players of its room: the view, the method and its
	// arguments.
	public static readonly System.Collections.Generic.List<Tuple<PhotonView, string, object[]>> Sent =
		new System.Collections.Generic.List<Tuple<PhotonView, string, object[]>>();

	public bool isMine
	{
		get { return ownerId == PhotonNetwork.player.ID || (ownerId == 0 && PhotonNetwork.isMasterClient); }
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		if (!PhotonNetwork.inRoom)
		{
			Debug.LogWarning("RPC " + methodName + " not sent: not in a room");
			return;
		}
		Sent.Add(Tuple.Create(this, methodName, parameters));
		if (target != PhotonTargets.All)
		{
			return;
		}
		bool found = false;
		foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
		{
			foreach (MethodInfo method in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (method.Name == methodName && method.IsDefined(typeof(PunRPC), true)
					&& method.GetParameters().Length == parameters.Length)
				{
					method.Invoke(mb, parameters);
					found = true;
				}
			}
		}
		if (!found)
		{
			Debug.LogError("PhotonView with ID " + ownerId + " has no [PunRPC] method " + methodName);
		}
	}
}

// Stand-in for Photon Unity Networking's PhotonView, PhotonPlayer and PunRPC (the room-match service's client).
// An RPC runs the view's [PunRPC] methods on the view of the same id on each other device of the room, through the
// relay (PhotonNetwork), in the order sent, and, to All, on this device at once as well.
using System;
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
		PhotonNetwork.SendRpc(this, methodName, parameters);
		if (target == PhotonTargets.All)
		{
			Run(methodName, parameters);
		}
	}

	// Runs the view's [PunRPC] methods of that name that take as many arguments.
	internal void Run(string methodName, object[] parameters)
	{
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
			Debug.LogError("PhotonView with ID " + viewID + " has no [PunRPC] method " + methodName);
		}
	}
}

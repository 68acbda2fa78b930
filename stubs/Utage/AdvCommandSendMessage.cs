// Stand-in for the Utage story engine's SendMessage command and AdvUiManager (the visual-novel engine that plays the story scenes).
// The command names the GameObject that receives it (Arg1) and hands itself to that object's
// OnDoCommand, then to OnWait while IsWait holds.
using UnityEngine;

namespace Utage
{
	public class AdvCommandSendMessage
	{
		public string Arg1;
		public string Name;
		public string Arg2;
		public string Arg3;
		public string Arg4;
		public string Arg5;
		public string Arg6;
		public bool IsWait;

		public AdvCommandSendMessage(string target, string name, params string[] args)
		{
			Arg1 = target;
			Name = name;
			string[] a = new string[5];
			System.Array.Copy(args, a, System.Math.Min(args.Length, 5));
			Arg2 = a[0]; Arg3 = a[1]; Arg4 = a[2]; Arg5 = a[3]; Arg6 = a[4];
		}

		// Hands the command to its receiver; the receiver's OnWait then clears IsWait when done.
		public GameObject Send()
		{
			GameObject receiver = GameObject.Find(Arg1);
			if (receiver == null)
			{
				Debug.LogError("SendMessage: no GameObject " + Arg1);
				return null;
			}
			receiver.SendMessage("OnDoCommand", this, SendMessageOptions.DontRequireReceiver);
			IsWait = true;
			receiver.SendMessage("OnWait", this, SendMessageOptions.DontRequireReceiver);
			return receiver;
		}
	}

	public class AdvUiManager : MonoBehaviour
	{
		public enum UiStatus
		{
			Default,
			Backlog
		}

		[SerializeField]
		AdvEngine engine;

		public UiStatus Status { get; set; }

		// The reader's tap on the screen: the text page shown goes on.
		public void OnInput()
		{
			Engine.Page = null;
		}

		public AdvEngine Engine
		{
			get
			{
				if (engine == null)
				{
					engine = FindObjectOfType<AdvEngine>();
				}
				return engine;
			}
		}
	}
}

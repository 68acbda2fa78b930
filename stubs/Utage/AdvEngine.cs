// Stand-in for the Utage story engine's AdvEngine, AdvConfig and AdvParamManager (the visual-novel engine that plays the story scenes).
// Not rebuilt: no text is shown. A scenario here is the list of SendMessage commands it holds, and
// its text pages, since the scenario sheets are not here; it starts, hands each command on, waits at
// each page for the reader's tap, and ends.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Utage
{
	public class AdvConfig
	{
		public bool IsSkip;
		public bool IsSkipUnread;
	}

	public class AdvParamManager
	{
		// The parameters the scenario defines, by name.
		public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

		public bool TrySetParameter(string name, object value)
		{
			if (name == null || !Values.ContainsKey(name))
			{
				return false;
			}
			Values[name] = value;
			return true;
		}
	}

	public class AdvEngine : MonoBehaviour
	{
		public AdvConfig Config = new AdvConfig();
		public AdvParamManager Param = new AdvParamManager();

		// The text page waiting for the reader's tap (AdvUiManager.OnInput), null while none is: a command that names no
		// receiver is a page of text, its Name the text. Nothing is shown.
		public string Page { get; internal set; }

		// Plays the commands in order, one a frame, each waiting while its receiver says so.
		public void StartScenario(params AdvCommandSendMessage[] commands)
		{
			EndScenario();
			StartCoroutine(Play(commands));
		}

		public void EndScenario()
		{
			StopAllCoroutines();
		}

		IEnumerator Play(AdvCommandSendMessage[] commands)
		{
			foreach (AdvCommandSendMessage command in commands)
			{
				if (string.IsNullOrEmpty(command.Arg1))
				{
					Page = command.Name;
					while (Page != null) yield return null;
					continue;
				}
				GameObject receiver = command.Send();
				while (command.IsWait && receiver != null)
				{
					yield return null;
					receiver.SendMessage("OnWait", command, SendMessageOptions.DontRequireReceiver);
				}
				yield return null;
			}
		}
	}
}

// Stand-in for iTween (a tweening library): ValueTo runs a value from "from" to "to" over "time"
// seconds, handing it each frame to the target's "onupdate" method by SendMessage.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	float from;
	float to;
	float time;
	float elapsed;
	string onUpdate;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = System.Convert.ToSingle(args["from"]);
		tween.to = System.Convert.ToSingle(args["to"]);
		tween.time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		tween.onUpdate = (string)args["onupdate"];
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
		if (onUpdate != null)
		{
			gameObject.SendMessage(onUpdate, from + (to - from) * t, SendMessageOptions.DontRequireReceiver);
		}
		if (t >= 1f)
		{
			Destroy(this);
		}
	}
}

// Replacement for the iTween tweening plug-in, written from its one caller (PaintBrushAnimation):
// ValueTo runs a value from "from" to "to" over "time" seconds in even steps, sending "onupdate"
// to the target with each value (the last being "to"), then "oncomplete".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().args = args;
	}

	void Update()
	{
		if (args == null)
			return;
		float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]), time = Convert.ToSingle(args["time"]);
		elapsed += Time.deltaTime;
		bool done = elapsed >= time;
		if (args.ContainsKey("onupdate"))
			gameObject.SendMessage((string)args["onupdate"], done ? to : Mathf.Lerp(from, to, elapsed / time));
		if (!done)
			return;
		string complete = (string)args["oncomplete"];
		args = null;
		Destroy(this);
		if (complete != null)
			gameObject.SendMessage(complete, null);
	}
}

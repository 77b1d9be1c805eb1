// Stand-in for iTween (tweening) and iTweenPath (named paths): only the members the game calls,
// written from those callers. A tween moves or turns its object linearly over "time" seconds,
// along the nodes of a path when one is given, with looptype none, loop or pingPong; keys match
// whatever their case. A new tween of the same kind replaces the running one. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Vector3[] nodes;
	float duration, elapsed;
	string loopType;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Launch(target, "move", new[] { target.transform.position, position }, time, "none");
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		List<Vector3> path = new List<Vector3> { target.transform.position };
		path.AddRange((Vector3[])args["path"]);
		Launch(target, "move", path.ToArray(), Convert.ToSingle(args["time"]), (string)args["looptype"]);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, "rotate", new[] { target.transform.eulerAngles, (Vector3)args["rotation"] }, Convert.ToSingle(args["time"]), (string)args["looptype"]);
	}

	static void Launch(GameObject target, string kind, Vector3[] nodes, float time, string loopType)
	{
		iTween tween = null;
		foreach (Component c in target.components) {
			if (c is iTween && !c.destroyed && ((iTween)c).kind == kind) tween = (iTween)c;
		}
		if (tween == null) tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.nodes = nodes;
		tween.duration = time;
		tween.elapsed = 0f;
		tween.loopType = (loopType ?? "none").ToLowerInvariant();
		tween.enabled = true;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < duration) {
			Apply(elapsed / duration);
		} else if (loopType == "none" || duration <= 0f) {
			Apply(1f);
			enabled = false;
		} else {
			elapsed -= duration;
			if (loopType == "pingpong") Array.Reverse(nodes);
			Apply(elapsed / duration);
		}
	}

	void Apply(float t)
	{
		float s = t * (nodes.Length - 1);
		int i = Math.Min((int)s, nodes.Length - 2);
		Vector3 v = nodes.Length == 1 ? nodes[0] : Vector3.Lerp(nodes[i], nodes[i + 1], s - i);
		if (kind == "move") transform.position = v;
		else transform.eulerAngles = v;
	}
}

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	public static Vector3[] GetPath(string requestedName)
	{
		foreach (iTweenPath path in FindObjectsOfType(typeof(iTweenPath))) {
			if (path.pathName == requestedName) return path.nodes.ToArray();
		}
		Debug.Log("iTweenPath: no path named " + requestedName);
		return null;
	}
}

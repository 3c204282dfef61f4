// Stand-in for iTween, the animation asset. Animation is only drawn, and nothing is drawn here, so these tweens
// change nothing: Hash only gathers its arguments as the asset does.
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum LoopType { none, pingPong }

	public enum EaseType { easeInBounce, easeOutBounce }

	public static Hashtable Hash (params object[] args)
	{
		var hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
	}

	public static void PunchScale (GameObject target, Hashtable args)
	{
	}

	public static void Stop (GameObject target)
	{
	}
}

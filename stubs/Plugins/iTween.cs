// Stand-in for the iTween plug-in: Hash, MoveBy, ScaleBy, ScaleFrom and Stop, as a component that
// really moves or scales its object over "time" after "delay", back and forth when looped pingPong.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, loop, pingPong }
	public enum EaseType { linear, easeOutBack }

	string m_Method;
	Vector3 m_From;
	Vector3 m_To;
	float m_Time;
	float m_Delay;
	float m_Elapsed;
	LoopType m_Loop;
	EaseType m_Ease;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Vector3 from = target.transform.localPosition;
		Launch(target, "move", args, from, from + Amount(args, Vector3.zero));
	}

	public static void ScaleBy(GameObject target, Hashtable args)
	{
		Vector3 from = target.transform.localScale;
		Launch(target, "scale", args, from, Vector3.Scale(from, Amount(args, Vector3.one)));
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Vector3 to = target.transform.localScale;
		Vector3 from = Amount(args, to);
		target.transform.localScale = from;
		Launch(target, "scale", args, from, to);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			Destroy(tween);
	}

	/// <summary>
	/// Only the separate x, y and z keys are read in this stub. An "amount" vector, which iTween
	/// also accepts, is ignored.
	/// </summary>
	static Vector3 Amount(Hashtable args, Vector3 unset)
	{
		return new Vector3(Number(args, "x", unset.x), Number(args, "y", unset.y), Number(args, "z", unset.z));
	}

	static float Number(Hashtable args, string key, float unset)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : unset;
	}

	// A new tween of the same kind on an object replaces the one running there.
	static void Launch(GameObject target, string method, Hashtable args, Vector3 from, Vector3 to)
	{
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running.m_Method == method)
			{
				running.Apply(running.m_From);
				Destroy(running);
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.m_Method = method;
		tween.m_From = from;
		tween.m_To = to;
		tween.m_Time = Number(args, "time", 1f);
		tween.m_Delay = Number(args, "delay", 0f);
		tween.m_Loop = args.ContainsKey("loopType") ? (LoopType)args["loopType"] : LoopType.none;
		// An unset easetype gives linear here, unlike iTween, whose default ease is easeOutExpo.
		// Only linear and easeOutBack exist in this stub.
		tween.m_Ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
	}

	void Update()
	{
		m_Elapsed += Time.deltaTime;
		float t = m_Elapsed - m_Delay;
		if (t < 0)
			return;
		float progress = m_Time <= 0 ? 1f : t / m_Time;
		if (m_Loop == LoopType.none && progress >= 1f)
		{
			Apply(m_To);
			Destroy(this);
			return;
		}
		if (m_Loop == LoopType.pingPong)
		{
			progress %= 2f;
			if (progress > 1f)
				progress = 2f - progress;
		}
		else
			progress %= 1f;
		Apply(Vector3.Lerp(m_From, m_To, Ease(progress)));
	}

	float Ease(float p)
	{
		if (m_Ease != EaseType.easeOutBack)
			return p;
		const float s = 1.70158f;
		p -= 1f;
		return p * p * ((s + 1f) * p + s) + 1f;
	}

	void Apply(Vector3 value)
	{
		if (m_Method == "move")
			transform.localPosition = value;
		else
			transform.localScale = value;
	}
}

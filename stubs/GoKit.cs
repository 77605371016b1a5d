// Stand-in for the GoKit tween library (not its code): Go.to moves a transform's property to its target
// over the duration as frames run. Easing is kept but not applied.
using System.Collections.Generic;
using UnityEngine;

public enum EaseType { Linear, QuadIn, QuadOut, BackIn, BackInOut }

public enum DuplicatePropertyRuleType { None, RemoveRunningProperty }

public class TweenConfig
{
	internal string property;
	internal Vector3 target;
	internal EaseType easeType;

	/// <summary>
	/// isRelative is ignored in these three methods, so the end value is always absolute; in GoKit
	/// a relative end is added to the property's start value.
	/// </summary>
	public TweenConfig localPosition(Vector3 end, bool isRelative) { return Set("localPosition", end); }
	public TweenConfig position(Vector3 end, bool isRelative) { return Set("position", end); }
	public TweenConfig scale(float end, bool isRelative) { return Set("localScale", Vector3.one * end); }
	public TweenConfig setEaseType(EaseType ease) { easeType = ease; return this; }

	TweenConfig Set(string name, Vector3 end)
	{
		property = name;
		target = end;
		return this;
	}
}

public class Tween
{
	internal Transform target;
	internal TweenConfig config;
	internal float duration, elapsed;
	internal Vector3 start;

	internal Vector3 Value
	{
		get { return config.property == "position" ? target.position : config.property == "localScale" ? target.localScale : target.localPosition; }
		set
		{
			if (config.property == "position") target.position = value;
			else if (config.property == "localScale") target.localScale = value;
			else target.localPosition = value;
		}
	}
}

public class Go : MonoBehaviour
{
	public static DuplicatePropertyRuleType duplicatePropertyRule;
	static Go instance;
	readonly List<Tween> tweens = new List<Tween>();

	public static Tween to(Transform target, float duration, TweenConfig config)
	{
		if (!instance) instance = new GameObject("GoKit").AddComponent<Go>();
		if (duplicatePropertyRule == DuplicatePropertyRuleType.RemoveRunningProperty)
		{
			instance.tweens.RemoveAll(t => t.target == target && t.config.property == config.property);
		}
		Tween tween = new Tween { target = target, config = config, duration = duration };
		tween.start = tween.Value;
		instance.tweens.Add(tween);
		return tween;
	}

	void Update()
	{
		foreach (Tween t in tweens.ToArray())
		{
			if (!t.target)
			{
				tweens.Remove(t);
				continue;
			}
			t.elapsed += Time.deltaTime;
			t.Value = Vector3.Lerp(t.start, t.config.target, t.duration > 0 ? t.elapsed / t.duration : 1);
			if (t.elapsed >= t.duration) tweens.Remove(t);
		}
	}
}

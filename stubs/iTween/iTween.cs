// Stand-in for the iTween animation library. Not iTween's code: written from the game's calls.
// MoveTo / MoveFrom add an iTween component to the target that, after "delay" seconds, moves its
// position (localPosition when "isLocal" is true) on the given "x", "y" over "time" seconds,
// then removes itself. "ignoretimescale" uses unscaled time. "easetype" is linear or
// easeInOutCubic. Keys are matched without regard to case.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInOutCubic
	}

	bool isLocal;
	bool ignoreTimeScale;
	float delay;
	float time;
	EaseType easeType = EaseType.linear;
	bool hasX, hasY;
	float x, y;
	Vector3 from;
	Vector3 to;
	bool moving;
	float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		if (target == null)
			return;
		Create(target, args);
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		if (target == null)
			return;
		iTween tween = Create(target, args);
		// Jump to the given values now, and go back to where the object was.
		Vector3 original = tween.GetPosition();
		tween.SetPosition(tween.WithGiven(original));
		tween.from = tween.GetPosition();
		tween.to = original;
		tween.moving = true;
	}

	static iTween Create(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		object value;
		if (TryGet(args, "x", out value)) { tween.hasX = true; tween.x = Convert.ToSingle(value); }
		if (TryGet(args, "y", out value)) { tween.hasY = true; tween.y = Convert.ToSingle(value); }
		if (TryGet(args, "time", out value)) tween.time = Convert.ToSingle(value);
		if (TryGet(args, "delay", out value)) tween.delay = Convert.ToSingle(value);
		if (TryGet(args, "isLocal", out value)) tween.isLocal = Convert.ToBoolean(value);
		if (TryGet(args, "ignoretimescale", out value)) tween.ignoreTimeScale = Convert.ToBoolean(value);
		if (TryGet(args, "easetype", out value)) tween.easeType = (EaseType)value;
		return tween;
	}

	static bool TryGet(Hashtable args, string key, out object value)
	{
		value = null;
		if (args == null)
			return false;
		foreach (DictionaryEntry entry in args)
		{
			string name = entry.Key as string;
			if (name != null && string.Equals(name, key, StringComparison.OrdinalIgnoreCase))
			{
				value = entry.Value;
				return value != null;
			}
		}
		return false;
	}

	void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;

		if (delay > 0f)
		{
			delay -= dt;
			if (delay > 0f)
				return;
			// The part of this frame left after the delay counts towards the move.
			dt = -delay;
			delay = 0f;
		}

		if (!moving)
		{
			from = GetPosition();
			to = WithGiven(from);
			moving = true;
		}

		elapsed += dt;
		if (time <= 0f || elapsed >= time)
		{
			SetPosition(to);
			Destroy(this);
			return;
		}

		float t = Ease(elapsed / time);
		SetPosition(from + (to - from) * t);
	}

	float Ease(float t)
	{
		if (easeType == EaseType.easeInOutCubic)
		{
			if (t < 0.5f)
				return 4f * t * t * t;
			float f = 2f * t - 2f;
			return 0.5f * f * f * f + 1f;
		}
		return t;
	}

	Vector3 WithGiven(Vector3 position)
	{
		if (hasX) position.x = x;
		if (hasY) position.y = y;
		return position;
	}

	Vector3 GetPosition()
	{
		return isLocal ? transform.localPosition : transform.position;
	}

	void SetPosition(Vector3 position)
	{
		if (isLocal)
			transform.localPosition = position;
		else
			transform.position = position;
	}
}

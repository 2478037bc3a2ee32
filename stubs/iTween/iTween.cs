// Stand-in for iTween: Hash, ScaleTo and ShakePosition, run by a component on the target that advances with Time.deltaTime.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBounce }

	enum Kind { Scale, Shake }

	Kind kind_;
	Hashtable args_;
	float time_, delay_, elapsed_;
	EaseType ease_ = EaseType.linear;
	Vector3 from_, to_;
	bool running_, done_;
	System.Random shake_;

	// Keys are matched without regard to case, as iTween does.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	// Scales to x/y/z (a missing one keeps its value) over "time" seconds, then sends "oncomplete".
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale);
	}

	// Shakes the local position by up to x/y/z, fading out over "time" seconds, then puts it back and sends "oncomplete".
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Shake);
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		if (target == null) return;
		// A new tween of the same kind replaces one still running on the object (a replaced shake puts the position back first).
		foreach (iTween old in target.GetComponentsInChildren<iTween>(true))
		{
			if (old.gameObject != target || old.kind_ != kind || old.done_) continue;
			if (old.running_ && kind == Kind.Shake) old.transform.localPosition = old.from_;
			old.done_ = true;
			Destroy(old);
		}
		iTween tw = target.AddComponent<iTween>();
		tw.kind_ = kind;
		tw.args_ = args ?? Hash();
		tw.time_ = Number(tw.args_, "time", 1f);
		tw.delay_ = Number(tw.args_, "delay", 0f);
		if (tw.args_["easetype"] is EaseType) tw.ease_ = (EaseType)tw.args_["easetype"];
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		object v = args[key];
		return v == null ? fallback : Convert.ToSingle(v, System.Globalization.CultureInfo.InvariantCulture);
	}

	void Begin()
	{
		running_ = true;
		if (kind_ == Kind.Scale)
		{
			from_ = transform.localScale;
			to_ = new Vector3(Number(args_, "x", from_.x), Number(args_, "y", from_.y), Number(args_, "z", from_.z));
		}
		else
		{
			from_ = transform.localPosition;
			to_ = new Vector3(Number(args_, "x", 0f), Number(args_, "y", 0f), Number(args_, "z", 0f));
			shake_ = new System.Random(1);
		}
	}

	void Update()
	{
		if (done_ || args_ == null) return;
		float dt = Time.deltaTime;
		if (!running_)
		{
			delay_ -= dt;
			if (delay_ > 0f) return;
			Begin();
			dt = 0f;
		}
		elapsed_ += dt;
		float t = time_ <= 0f ? 1f : Math.Min(1f, elapsed_ / time_);
		if (kind_ == Kind.Scale)
		{
			float e = Ease(t);
			transform.localScale = from_ + (to_ - from_) * e;
		}
		else if (t < 1f)
		{
			float k = 1f - t;
			transform.localPosition = from_ + new Vector3(Jitter(to_.x * k), Jitter(to_.y * k), Jitter(to_.z * k));
		}
		else transform.localPosition = from_;
		if (t >= 1f) Finish();
	}

	float Jitter(float range)
	{
		return range == 0f ? 0f : (float)(shake_.NextDouble() * 2.0 - 1.0) * range;
	}

	float Ease(float t)
	{
		if (ease_ != EaseType.easeOutBounce) return t;
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	void Finish()
	{
		done_ = true;
		Destroy(this);
		string method = args_["oncomplete"] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject receiver = args_["oncompletetarget"] as GameObject ?? gameObject;
		if (receiver != null) receiver.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}
}

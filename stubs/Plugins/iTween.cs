// Stand-in for iTween: a small working replacement. Each tween is a component on its object that, after its
// delay, moves (along a path too), scales, colours or shakes the object over its time with its easing.
// A tween that starts stops a running tween of the same kind on the object.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// This project's parameter keys (plain string keys such as "amount" work beside them).
	public enum PARAM_LIST { X, Y, TIME, DELAY, EASE_TYPE, COLOR, PATH }

	public enum EaseType { linear, easeOutBounce, easeOutSine, easeOutBack, easeOutCubic, easeInCubic, easeOutCirc, easeOutExpo }

	enum KIND { MOVE, MOVE_FROM, SCALE, COLOR, SHAKE }

	KIND mKind;
	Hashtable mArgs;
	float mTime, mDelay, mElapsed;
	EaseType mEase;
	bool mRunning;
	Vector3 mFrom, mTo;
	Vector3[] mPath;
	Color mColorFrom, mColorTo;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// Here an odd trailing argument is dropped and keys are lowercased, while iTween's Hash
		// keeps keys as given and logs an error and returns null for an odd count.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLower()] = args[i + 1];
		return h;
	}

	/// <summary>
	/// No callbacks such as oncomplete are ever sent, and keys such as z, position or islocal are
	/// ignored here, unlike iTween, which supports them.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, KIND.MOVE); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, KIND.MOVE_FROM); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, KIND.SCALE); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, KIND.COLOR); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, KIND.SHAKE); }

	static void Launch(GameObject target, Hashtable args, KIND kind)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.mKind = kind;
		tween.mArgs = args;
		tween.mTime = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1;
		tween.mDelay = args.ContainsKey("delay") ? System.Convert.ToSingle(args["delay"]) : 0;
		tween.mEase = args.ContainsKey("ease_type") ? (EaseType)args["ease_type"] : EaseType.easeOutExpo;
	}

	float Arg(string key, float current) { return mArgs.ContainsKey(key) ? System.Convert.ToSingle(mArgs[key]) : current; }

	void Begin()
	{
		foreach (iTween other in gameObject.GetComponents<iTween>())
		{
			if (other != this && other.mRunning && Same(other.mKind, mKind)) Destroy(other);
		}
		mRunning = true;
		Vector3 pos = transform.position;
		Vector3 target = new Vector3(Arg("x", pos.x), Arg("y", pos.y), pos.z);
		switch (mKind)
		{
			case KIND.MOVE:
				mFrom = pos;
				mTo = target;
				mPath = mArgs["path"] as Vector3[];
				break;
			case KIND.MOVE_FROM:
				mFrom = target;
				mTo = pos;
				transform.position = target;
				break;
			case KIND.SCALE:
				mFrom = transform.localScale;
				mTo = new Vector3(Arg("x", mFrom.x), Arg("y", mFrom.y), mFrom.z);
				break;
			case KIND.COLOR:
				// Only this object's renderer is tinted, unlike iTween's ColorTo, which also tints
				// child objects by default.
				mColorFrom = renderer != null ? renderer.material.color : Color.white;
				mColorTo = (Color)mArgs["color"];
				break;
			case KIND.SHAKE:
				mFrom = pos;
				mTo = mArgs.ContainsKey("amount") ? (Vector3)mArgs["amount"] : Vector3.zero;
				break;
		}
	}

	static bool Same(KIND a, KIND b) { return (a == KIND.MOVE_FROM ? KIND.MOVE : a) == (b == KIND.MOVE_FROM ? KIND.MOVE : b); }

	void Update()
	{
		if (!mRunning)
		{
			mDelay -= Time.deltaTime;
			if (mDelay > 0) return;
			Begin();
		}
		else
		{
			mElapsed += Time.deltaTime;
		}
		float t = mTime <= 0 ? 1 : Mathf.Min(mElapsed / mTime, 1);
		Apply(t);
		if (t >= 1) Destroy(this);
	}

	void Apply(float t)
	{
		float e = Ease(mEase, t);
		switch (mKind)
		{
			case KIND.MOVE:
			case KIND.MOVE_FROM:
				// A path is followed in straight segments from its first point, unlike iTween,
				// which curves through the points and by default starts from the object's current
				// position.
				transform.position = mPath != null && mPath.Length > 0 ? OnPath(e) : mFrom + (mTo - mFrom) * e;
				break;
			case KIND.SCALE:
				transform.localScale = mFrom + (mTo - mFrom) * e;
				break;
			case KIND.COLOR:
				if (renderer != null) renderer.material.color = mColorFrom + (mColorTo - mColorFrom) * e;
				break;
			case KIND.SHAKE:
				float left = 1 - t;
				transform.position = t >= 1 ? mFrom : mFrom + new Vector3(Random.Range(-mTo.x, mTo.x), Random.Range(-mTo.y, mTo.y), Random.Range(-mTo.z, mTo.z)) * left;
				break;
		}
	}

	// The point at the given share of the path's length.
	Vector3 OnPath(float share)
	{
		float total = 0;
		for (int i = 1; i < mPath.Length; i++) total += Vector3.Distance(mPath[i - 1], mPath[i]);
		float along = total * share;
		for (int i = 1; i < mPath.Length; i++)
		{
			float d = Vector3.Distance(mPath[i - 1], mPath[i]);
			if (along <= d && d > 0) return mPath[i - 1] + (mPath[i] - mPath[i - 1]) * (along / d);
			along -= d;
		}
		return mPath[mPath.Length - 1];
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI * 0.5f);
			case EaseType.easeOutCubic: return 1 - Mathf.Pow(1 - t, 3);
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCirc: return (float)System.Math.Sqrt(1 - (t - 1) * (t - 1));
			case EaseType.easeOutExpo: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
			case EaseType.easeOutBack:
				const float s = 1.70158f;
				return 1 + (s + 1) * Mathf.Pow(t - 1, 3) + s * Mathf.Pow(t - 1, 2);
			case EaseType.easeOutBounce:
				if (t < 1 / 2.75f) return 7.5625f * t * t;
				if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			default: return t;
		}
	}
}

// Named paths for iTween, as placed in a scene.
public class iTweenPath : MonoBehaviour
{
	static readonly System.Collections.Generic.Dictionary<string, Vector3[]> sPaths = new System.Collections.Generic.Dictionary<string, Vector3[]>();

	public string pathName = "";
	public Vector3[] nodes = new Vector3[0];

	void OnEnable() { sPaths[pathName] = nodes; }

	public static Vector3[] GetPath(string requestedName)
	{
		Vector3[] path;
		return sPaths.TryGetValue(requestedName, out path) ? (Vector3[])path.Clone() : null;
	}
}

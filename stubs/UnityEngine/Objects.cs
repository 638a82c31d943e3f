// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and the script life cycle.
// Plain C#; EngineDriver (Runtime.cs) runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's objects, components, transform hierarchy and script life cycle, keeping
	/// every component in one static list in creation order. Awake, OnEnable and OnDisable go out
	/// by reflection when activation changes, through Engine.Activate or Engine.Refresh. Each Frame
	/// sends Start and Update, steps the coroutines that are due, sends LateUpdate, and then
	/// empties the queue that Destroy only adds to. Instantiate deep-copies a hierarchy and points
	/// fields that refer inside it at the copies.
	/// </summary>
	public class Object
	{
		string mName = "";
		internal bool mDestroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.mDestroyed, bn = ReferenceEquals(b, null) || b.mDestroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			if (obj != null) Engine.sDestroyQueue.Add(obj);
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		// The active ones, in the order they were made.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (Component c in Engine.sComponents)
			{
				if (type.IsInstanceOfType(c) && !c.mDestroyed && c.gameObject.activeInHierarchy) found.Add(c);
			}
			return found.ToArray();
		}

		internal object ShallowCopy() { return MemberwiseClone(); }

	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }

		// Unity 4 shortcuts
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so changing it sends no OnEnable or OnDisable, unlike Unity, where
		/// setting enabled calls them.
		/// </summary>
		public bool enabled = true;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mActiveState;     // activeInHierarchy as the life cycle last saw it
		readonly Transform mTransform;

		/// <summary>
		/// Any string is taken here, unlike Unity, which throws when a tag that is not defined is
		/// set.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool active)
		{
			this.name = name;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mActiveState = active;
		}

		public Transform transform { get { return mTransform; } }
		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return mActiveSelf && !mDestroyed && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy); }
		}

		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive(bool value)
		{
			mActiveSelf = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = this;
			mComponents.Add(c);
			Engine.sComponents.Add(c);
			if (c is ParticleSystem) AddComponent<ParticleSystemRenderer>();
			if (activeInHierarchy) Engine.Activate(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in mComponents) if (c is T && !c.mDestroyed) return (T)c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in mComponents) if (c is T && !c.mDestroyed) found.Add((T)c);
			return found.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		// Calls the method on every script of this object that has it (with or without the value).
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// Messages reach inactive objects too, unlike Unity, which sends none to them; a
			// missing receiver gives a plain log line where Unity logs an error.
			bool received = false;
			foreach (Component c in mComponents.ToArray())
			{
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName);
				if (m == null || c.mDestroyed) continue;
				received = true;
				Engine.Call(c, m, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Transform : Component
	{
		internal Vector3 mLocalPosition;
		internal Quaternion mLocalRotation = Quaternion.identity;
		internal Vector3 mLocalScale = Vector3.one;
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int index) { return mChildren[index]; }

		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
			set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
		}

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				if (mParent != null) mParent.mChildren.Remove(this);
				mParent = value;
				if (value != null) value.mChildren.Add(this);
				position = pos;
				rotation = rot;
				mLocalScale = value == null ? scale : Divide(scale, value.lossyScale);
				Engine.Refresh(gameObject);
			}
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale); }

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x != 0 ? a.x / b.x : 0, b.y != 0 ? a.y / b.y : 0, b.z != 0 ? a.z / b.z : 0);
		}

		public void Translate(Vector3 v) { position += rotation * v; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Rotate(Vector3 euler, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self) mLocalRotation = mLocalRotation * Quaternion.Euler(euler);
			else rotation = Quaternion.Euler(euler) * rotation;
		}
		public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) { Rotate(new Vector3(x, y, z), relativeTo); }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken, mStarted;
		internal List<Routine> mRoutines = new List<Routine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { mEnumerator = routine };
			mRoutines.Add(r);
			r.Step();
			return new Coroutine();
		}
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal readonly float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	internal class Routine
	{
		internal IEnumerator mEnumerator;
		internal int mFrame;
		internal double mResumeTime;
		internal bool mDone;

		internal bool Ready { get { return !mDone && Time.frameCount > mFrame && Time.sTime + 1e-6 >= mResumeTime; } }

		internal void Step()
		{
			if (!mEnumerator.MoveNext()) { mDone = true; return; }
			mFrame = Time.frameCount;
			// Only WaitForSeconds is recognised: any other yielded value, a Coroutine included,
			// waits one frame, whereas Unity waits for a yielded coroutine to finish.
			WaitForSeconds wait = mEnumerator.Current as WaitForSeconds;
			mResumeTime = Time.sTime + (wait != null ? wait.mSeconds : 0);
		}
	}

	public enum Space { World, Self }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	// Instantiate: a deep copy of the object with its children and components; references into the copy point at the copies.
	static class Cloner
	{
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, map);
			foreach (object o in map.Values) if (o is Component c && !(c is Transform)) Remap(c, map);
			copy.name = source.name + "(Clone)";
			copy.transform.mLocalPosition = position;
			copy.transform.mLocalRotation = rotation;
			copy.transform.mLocalScale = source.transform.localScale;
			Engine.Refresh(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.mActiveSelf = source.mActiveSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.mLocalPosition = source.transform.mLocalPosition;
			copy.transform.mLocalRotation = source.transform.mLocalRotation;
			copy.transform.mLocalScale = source.transform.mLocalScale;
			foreach (Component c in source.mComponents)
			{
				if (c.mDestroyed) continue;
				// Every field is copied, private and non-serialized ones too, whereas Unity's
				// Instantiate copies only serialized fields and leaves the rest at their defaults;
				// Lists stay shared with the original here.
				Component n = (Component)c.ShallowCopy();
				n.mGameObject = copy;
				if (n is MonoBehaviour mb)
				{
					mb.mAwoken = mb.mStarted = false;
					mb.mRoutines = new List<Routine>();
				}
				copy.mComponents.Add(n);
				Engine.sComponents.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.mChildren)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.mParent = copy.transform;
				copy.transform.mChildren.Add(childCopy.transform);
			}
			return copy;
		}

		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Array a && a.Rank == 1)
					{
						Array na = (Array)a.Clone();
						for (int i = 0; i < na.Length; i++)
						{
							object e = na.GetValue(i);
							if (e != null && map.TryGetValue(e, out object ne)) na.SetValue(ne, i);
						}
						f.SetValue(c, na);
					}
					else if (v is Delegate d && d.Target != null && map.TryGetValue(d.Target, out object target))
					{
						f.SetValue(c, Delegate.CreateDelegate(d.GetType(), target, d.Method));
					}
					else if (v != null && map.TryGetValue(v, out object nv))
					{
						f.SetValue(c, nv);
					}
				}
			}
		}
	}

	// The life cycle: Awake, OnEnable/OnDisable, Start, Update, LateUpdate, coroutines and deferred Destroy.
	internal static class Engine
	{
		internal static readonly List<Component> sComponents = new List<Component>();
		internal static readonly List<Object> sDestroyQueue = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();

		// Found by name on the class and its base classes, at any access level.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (sMethods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
				}
			}
			sMethods[(type, name)] = found;
			return found;
		}

		internal static void Call(Component c, MethodInfo m, object value)
		{
			object result;
			try
			{
				result = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				// The exception leaves Frame and skips the remaining scripts and the destroy
				// flush, unlike Unity, which logs a script's exception and goes on with the
				// others.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
		}

		internal static void Send(Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m != null) Call(c, m, null);
		}

		internal static void Activate(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (!mb.mAwoken)
			{
				mb.mAwoken = true;
				Send(mb, "Awake");
			}
			if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.mDestroyed) Send(mb, "OnEnable");
		}

		static void Deactivate(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || !mb.mAwoken) return;
			mb.mRoutines.Clear();
			if (mb.enabled) Send(mb, "OnDisable");
		}

		// Called when activeInHierarchy may have changed for the object and its children.
		internal static void Refresh(GameObject go)
		{
			bool now = go.activeInHierarchy;
			if (now != go.mActiveState)
			{
				go.mActiveState = now;
				foreach (Component c in go.mComponents.ToArray())
				{
					if (go.activeInHierarchy != now) return;
					if (now) Activate(c); else Deactivate(c);
				}
			}
			foreach (Transform child in go.transform.mChildren.ToArray()) Refresh(child.gameObject);
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.mDestroyed && mb.enabled && mb.mAwoken && mb.gameObject.activeInHierarchy;
		}

		internal static void Frame()
		{
			Component[] all = sComponents.ToArray();
			foreach (Component c in all)
			{
				if (c is MonoBehaviour mb && !mb.mStarted && Runs(mb))
				{
					mb.mStarted = true;
					Send(mb, "Start");
				}
			}
			foreach (Component c in all) if (c is MonoBehaviour mb && mb.mStarted && Runs(mb)) Send(mb, "Update");
			foreach (Component c in all)
			{
				// Runs needs enabled, so a disabled script's coroutines pause here, while Unity
				// keeps them running until the object is deactivated or destroyed.
				if (!(c is MonoBehaviour mb) || !Runs(mb) || mb.mRoutines.Count == 0) continue;
				foreach (Routine r in mb.mRoutines.ToArray()) if (r.Ready && Runs(mb)) r.Step();
				mb.mRoutines.RemoveAll(r => r.mDone);
			}
			foreach (Component c in all) if (c is MonoBehaviour mb && mb.mStarted && Runs(mb)) Send(mb, "LateUpdate");
			FlushDestroy();
		}

		/// <summary>
		/// Destroyed scripts get no OnDestroy here, unlike Unity, which calls it.
		/// </summary>
		internal static void FlushDestroy()
		{
			while (sDestroyQueue.Count > 0)
			{
				Object o = sDestroyQueue[0];
				sDestroyQueue.RemoveAt(0);
				if (o.mDestroyed) continue;
				if (o is GameObject go) DestroyTree(go, true);
				else if (o is Component c)
				{
					if (c.gameObject.activeInHierarchy) Deactivate(c);
					c.mDestroyed = true;
					c.gameObject.mComponents.Remove(c);
					sComponents.Remove(c);
				}
				else o.mDestroyed = true;
			}
		}

		internal static void DestroyTree(GameObject go, bool detach)
		{
			if (go.mActiveState) foreach (Component c in go.mComponents.ToArray()) Deactivate(c);
			go.mActiveState = false;
			foreach (Transform child in go.transform.mChildren.ToArray()) DestroyTree(child.gameObject, false);
			if (detach && go.transform.mParent != null) go.transform.mParent.mChildren.Remove(go.transform);
			foreach (Component c in go.mComponents)
			{
				c.mDestroyed = true;
				sComponents.Remove(c);
			}
			go.transform.mDestroyed = true;
			go.mDestroyed = true;
		}
	}
}

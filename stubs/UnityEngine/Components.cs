// Stand-in for the Unity engine (UnityEngine): cameras, renderers, effects, text, audio and physics.
// Nothing is drawn, heard or simulated: these keep their state; audio says on stdout what plays and stops,
// and Physics.Raycast tests rays against the colliders' bounds.
using System;
using System.Collections.Generic;

// Scene_Title names this namespace; nothing in it is used.
namespace UnityEngine.SocialPlatforms { public interface ISocialPlatform { } }

namespace UnityEngine
{
	// A plain mapping: screen x/y are world x/y.
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float fieldOfView = 60;

		public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
		/// <summary>
		/// The ray always starts far back on z and points along +z, ignoring the camera's position
		/// and angle, which Unity's projection uses.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(new Vector3(p.x, p.y, -100000), Vector3.forward); }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public int renderQueue = 2000;

		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mMaterial;

		public Material material
		{
			get { return mMaterial ?? (mMaterial = new Material("Default-Material")); }
			set { mMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public readonly Vector3[] mPositions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { mPositions[index] = position; }
		/// <summary>
		/// Both colours are ignored here, unlike Unity, which sets the line's start and end
		/// colours.
		/// </summary>
		public void SetColors(Color start, Color end) { }
	}

	public class Skybox : Behaviour { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1;
	}

	// Plays for startDelay + duration + startLifetime, or until stopped when it loops.
	public class ParticleSystem : Component
	{
		public float startSize = 1, startLifetime = 1, startDelay, duration = 1, emissionRate = 10;
		public bool loop;
		bool mPlaying;
		float mPlayTime;

		public bool isPlaying { get { return mPlaying && (loop || Time.time - mPlayTime < startDelay + duration + startLifetime); } }

		public void Play(bool withChildren = true) { mPlaying = true; mPlayTime = Time.time; }
		public void Stop(bool withChildren = true) { mPlaying = false; }
		/// <summary>
		/// Does nothing here; Unity removes the particles already emitted.
		/// </summary>
		public void Clear(bool withChildren = true) { }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// The delay is ignored: the source counts as playing at once and stays so until Stop,
		/// while Unity starts after delay seconds and stops at the clip's end unless looping.
		/// </summary>
		public void PlayDelayed(float delay)
		{
			isPlaying = true;
			Console.WriteLine("audio: play " + (clip != null ? clip.name : "(no clip)") + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			if (isPlaying) Console.WriteLine("audio: stop " + (clip != null ? clip.name : "(no clip)"));
			isPlaying = false;
		}
	}

	// State only: nothing moves by itself.
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool isKinematic;

		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
	}

	// Bounds: a box of the given size around the transform's position, scaled by the transform.
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = Vector3.one;

		public Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale);
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class MeshCollider : Collider { }

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collision(Collider other, Vector3 point)
		{
			collider = other;
			contacts = new[] { new ContactPoint { point = point } };
		}

		public Collider collider { get; private set; }
		public ContactPoint[] contacts { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.rigidbody; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity); }

		// The nearest enabled collider of an active object that the ray enters (a ray starting inside a collider misses it).
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			direction = direction.normalized;
			foreach (Component c in Engine.sComponents)
			{
				Collider col = c as Collider;
				if (col == null || !col.enabled || col.mDestroyed || !col.gameObject.activeInHierarchy) continue;
				// Every collider, MeshCollider included, is tested as this box, unlike Unity,
				// which uses the collider's actual shape.
				Bounds b = col.bounds;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int axis = -1;
				for (int i = 0; i < 3; i++)
				{
					float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z;
					float d = i == 0 ? direction.x : i == 1 ? direction.y : direction.z;
					float lo = i == 0 ? b.min.x : i == 1 ? b.min.y : b.min.z;
					float hi = i == 0 ? b.max.x : i == 1 ? b.max.y : b.max.z;
					if (Math.Abs(d) < 1e-8f)
					{
						if (o < lo || o > hi) { exit = float.NegativeInfinity; break; }
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > enter) { enter = t1; axis = i; }
					exit = Math.Min(exit, t2);
				}
				if (axis < 0 || enter > exit || enter <= 0 || enter > distance || enter >= hit.distance) continue;
				Vector3 normal = Vector3.zero;
				float sign = (axis == 0 ? direction.x : axis == 1 ? direction.y : direction.z) > 0 ? -1 : 1;
				if (axis == 0) normal.x = sign; else if (axis == 1) normal.y = sign; else normal.z = sign;
				hit = new RaycastHit { point = origin + direction * enter, normal = normal, distance = enter, collider = col };
			}
			return hit.collider != null;
		}
	}
}

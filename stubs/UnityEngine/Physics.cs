// Stand-in for the Unity engine: 2D colliders, Rigidbody2D, trigger messages, Physics2D.Raycast, Camera, AudioSource.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parentT) { var rb = t.gameObject.GetComponent<Rigidbody2D>(); if (rb != null) return rb; }
				return null;
			}
		}
		internal Vector2 Center => (Vector2)transform.position + Scale(offset);
		internal Vector2 Scale(Vector2 v) { var s = transform.lossyScale; return new Vector2(v.x * s.x, v.y * s.y); }
		internal bool Live => !destroyed && enabledFlag && go.activeInHierarchy;
		internal abstract bool Contains(Vector2 p);
		internal abstract Vector2 Closest(Vector2 p);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		internal Vector2 Half { get { var s = Scale(size); return new Vector2(Math.Abs(s.x) / 2f, Math.Abs(s.y) / 2f); } }
		internal override bool Contains(Vector2 p) { var c = Center; var h = Half; return Math.Abs(p.x - c.x) <= h.x && Math.Abs(p.y - c.y) <= h.y; }
		internal override Vector2 Closest(Vector2 p)
		{
			var c = Center; var h = Half;
			return new Vector2(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y));
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		internal float R { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
		internal override bool Contains(Vector2 p) => Vector2.Distance(p, Center) <= R;
		internal override Vector2 Closest(Vector2 p)
		{
			var d = p - Center; float m = d.magnitude;
			return m <= R ? p : Center + d / m * R;
		}
	}

	public class Rigidbody2D : Component
	{
		public float gravityScale { get; set; } = 1f;
		public float mass { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public Vector2 velocity { get; set; }
		/// <summary>Applied as an impulse: velocity += force / mass.</summary>
		public void AddForce(Vector2 force) => velocity += force / (mass > 0f ? mass : 1f);
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
		public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity);
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, DefaultRaycastLayers);
		/// <summary>The most recently created live collider containing a point of the segment (its start first).</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var dir = direction.normalized;
			float len = float.IsInfinity(distance) ? 100f : distance;
			for (int k = 0; k <= 8; k++)
			{
				var p = origin + dir * (len * k / 8f);
				for (int i = Scene.colliders.Count - 1; i >= 0; i--)
				{
					var c = Scene.colliders[i];
					if (c.Live && (layerMask & (1 << c.go.layer)) != 0 && c.Contains(p))
						return new RaycastHit2D { collider = c, point = p, distance = len * k / 8f };
				}
				if (dir == Vector2.zero) break;
			}
			return new RaycastHit2D();
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a is CircleCollider2D ca && b is CircleCollider2D cb) return Vector2.Distance(ca.Center, cb.Center) <= ca.R + cb.R;
			if (a is BoxCollider2D ba && b is BoxCollider2D bb)
			{
				var d = ba.Center - bb.Center; var h = ba.Half + bb.Half;
				return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y;
			}
			var circle = (CircleCollider2D)(a is CircleCollider2D ? a : b);
			var box = a is BoxCollider2D ? a : b;
			return Vector2.Distance(box.Closest(circle.Center), circle.Center) <= circle.R;
		}

		static void Send(Collider2D self, Collider2D other, string message)
		{
			if (self.destroyed) return;
			self.gameObject.SendMessage(message, other);
			var rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject) rb.gameObject.SendMessage(message, other);
		}

		/// <summary>Moves the non-kinematic bodies, then sends trigger enter/stay/exit for overlapping pairs.</summary>
		internal static void Step(float dt)
		{
			foreach (var rb in Scene.bodies.ToArray())
			{
				if (rb.destroyed || !rb.go.activeInHierarchy || rb.isKinematic) continue;
				rb.velocity += new Vector2(0f, -9.81f * rb.gravityScale * dt);
				rb.transform.position += (Vector3)(rb.velocity * dt);
			}
			var live = Scene.colliders.Where(c => c.Live).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider2D a = live[i], b = live[j];
					if (!a.Live || !b.Live || a.go == b.go || !(a.isTrigger || b.isTrigger)) continue;
					var ra = a.attachedRigidbody; var rbb = b.attachedRigidbody;
					if ((ra == null && rbb == null) || ra == rbb || !Overlap(a, b)) continue;
					var key = (a, b);
					now.Add(key);
					string msg = touching.Contains(key) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
					Send(a, b, msg);
					Send(b, a, msg);
				}
			foreach (var (a, b) in touching)
				if (!now.Contains((a, b))) { Send(a, b, "OnTriggerExit2D"); Send(b, a, "OnTriggerExit2D"); }
			touching = now;
		}
	}

	/// <summary>Orthographic camera: the screen is UnityHost.ScreenWidth x ScreenHeight, its height spans 2 x orthographicSize world units.</summary>
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 1f;
		public float depth { get; set; }
		float UnitsPerPixel => orthographicSize / (UnityHost.ScreenHeight / 2f);
		public Vector3 ScreenToWorldPoint(Vector3 v)
		{
			var p = transform.position; float k = UnitsPerPixel;
			return new Vector3(p.x + (v.x - UnityHost.ScreenWidth / 2f) * k, p.y + (v.y - UnityHost.ScreenHeight / 2f) * k, p.z + v.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var p = transform.position; float k = UnitsPerPixel;
			return new Vector3((w.x - p.x) / k + UnityHost.ScreenWidth / 2f, (w.y - p.y) / k + UnityHost.ScreenHeight / 2f, w.z - p.z);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() { if (clip != null) { isPlaying = true; Console.Error.WriteLine("[sound] " + clip.name); } }
		public void PlayOneShot(AudioClip c) { if (c != null) Console.Error.WriteLine("[sound] " + c.name); }
		public void PlayOneShot(AudioClip c, float volumeScale) => PlayOneShot(c);
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
		public void UnPause() { if (clip != null) isPlaying = true; }
	}
}

// Stand-in for the Unity engine (UnityEngine): rendering, animation, sound and physics components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		private Material shared;
		public Material material { get { if (shared == null) shared = new Material(); return shared; } }

		internal override Component Copy()
		{
			Renderer copy = (Renderer)base.Copy();
			copy.shared = new Material();
			copy.shared.mainTexture = material.mainTexture;
			return copy;
		}
	}

	public class Animator : Behaviour
	{
		private Dictionary<string, int> values = new Dictionary<string, int>();

		public void SetInteger(string name, int value)
		{
			values[name] = value;
		}

		public int GetInteger(string name)
		{
			int value;
			return values.TryGetValue(name, out value) ? value : 0;
		}

		internal override Component Copy()
		{
			Animator copy = (Animator)base.Copy();
			copy.values = new Dictionary<string, int>(values);
			return copy;
		}
	}

	public class AudioSource : Behaviour
	{
		/// <summary>Seconds the clip lasts; a looping source plays until stopped.</summary>
		public float length = 1f;
		public bool loop;
		private float endTime = -1f;

		public bool isPlaying { get { return loop ? endTime >= 0f : Time.unscaledTime < endTime; } }

		public void Play()
		{
			endTime = Time.unscaledTime + length;
		}

		public void Stop()
		{
			endTime = -1f;
		}
	}

	public class Rigidbody : Component
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public bool useGravity = true;
		public Vector3 velocity;
		private Vector3 force;

		/// <summary>A force on a body of mass 1, applied over the next physics step.</summary>
		public void AddForce(Vector3 added)
		{
			force = force + added;
		}

		internal void Step(float dt)
		{
			if (useGravity)
			{
				velocity = velocity + gravity * dt;
			}
			velocity = velocity + force * dt;
			force = Vector3.zero;
			transform.position = transform.position + velocity * dt;
		}

		internal void PushOut(Collider mine, Collider other, Vector3 depth)
		{
			Vector3 away = mine.transform.position + mine.center - other.transform.position - other.center;
			// Pushes back along x or y only, never z, and zeroes the velocity (all of it after a y
			// push), where Unity's solver resolves contacts with mass and bounce.
			if (depth.x < depth.y)
			{
				transform.position = transform.position + new Vector3(away.x < 0f ? -depth.x : depth.x, 0f, 0f);
				velocity.x = 0f;
			}
			else
			{
				transform.position = transform.position + new Vector3(0f, away.y < 0f ? -depth.y : depth.y, 0f);
				velocity = Vector3.zero;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		/// <summary>How deep the two boxes reach into each other on each axis; below 0 where apart.</summary>
		internal Vector3 Overlap(Collider other)
		{
			// Every collider acts as an axis-aligned box of size, unscaled and unrotated, unlike
			// Unity, whose colliders follow their transform's scale and rotation.
			Vector3 a = transform.position + center;
			Vector3 b = other.transform.position + other.center;
			return new Vector3(Depth(a.x, size.x, b.x, other.size.x), Depth(a.y, size.y, b.y, other.size.y), Depth(a.z, size.z, b.z, other.size.z));
		}

		private static float Depth(float a, float aSize, float b, float bSize)
		{
			return Math.Min(a + aSize / 2f, b + bSize / 2f) - Math.Max(a - aSize / 2f, b - bSize / 2f);
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class Collision
	{
		public Transform transform;

		public Collision(Transform transform)
		{
			this.transform = transform;
		}
	}
}

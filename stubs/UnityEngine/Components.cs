// Stand-in of the Unity engine's built-in components, physics queries and attributes, written from the
// calls in src/. No renderer and no physics solver: a Rigidbody only integrates its velocity and
// forces (no gravity, no collisions), and Physics.Raycast tests box colliders. `Collision`'s
// constructor and `Animator.GetBool` are the host's part.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyConstraints { None, FreezeAll }

	public enum RigidbodyInterpolation { None, Interpolate }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public RigidbodyInterpolation interpolation;
		Vector3 force;

		public void AddForce(Vector3 f)
		{
			force += f;
		}

		/// <summary>One fixed step: force / mass * dt of velocity, then velocity * dt of movement.</summary>
		internal void Step()
		{
			if (!isKinematic && constraints != RigidbodyConstraints.FreezeAll)
			{
				velocity += force / mass * Time.fixedDeltaTime;
				transform.position += velocity * Time.fixedDeltaTime;
			}
			force = Vector3.zero;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class CharacterJoint : Component
	{
		public Rigidbody connectedBody;
	}

	public class Collision
	{
		public Collision(GameObject gameObject)
		{
			this.gameObject = gameObject;
		}

		public GameObject gameObject { get; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class ParticleSystem : Component
	{
		public int maxParticles;
		public bool enableEmission;

		public EmissionModule emission => new EmissionModule(this);

		public struct EmissionModule
		{
			readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system)
			{
				this.system = system;
			}

			public bool enabled
			{
				get => system.enableEmission;
				set => system.enableEmission = value;
			}
		}
	}

	public class Animator : Component
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour { }

	public class PhysicMaterial : Object { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public struct LayerMask
	{
		public int value;

		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled box collider on an active object of a layer in layerMask, taken as a
		/// world box (rotation ignored), that the ray enters within maxDistance.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			Vector3 d = direction / direction.magnitude;
			foreach (BoxCollider box in Engine.components.OfType<BoxCollider>())
			{
				if (!box.enabled || !box.gameObject.activeInHierarchy || (layerMask & 1 << box.gameObject.layer) == 0)
					continue;
				Vector3 center = box.transform.TransformPoint(box.center), scale = box.transform.lossyScale;
				float near = float.NegativeInfinity, far = maxDistance;
				for (int i = 0; i < 3; i++)
				{
					float half = Math.Abs(box.size[i] * scale[i]) / 2;
					float a = (center[i] - half - origin[i]) / d[i], b = (center[i] + half - origin[i]) / d[i];
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near >= 0 && near <= far && near < hitInfo.distance)
					hitInfo.distance = near;
			}
			return hitInfo.distance <= maxDistance;
		}
	}
}

// Stand-in of the Unity engine's Transform, written from the calls in src/: local position, rotation
// and scale are stored; world position and rotation and Euler angles are derived through the parents.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		/// <summary>Setting it keeps the world position and rotation, as SetParent does.</summary>
		public Transform parent
		{
			get => parentTransform;
			set => SetParent(value);
		}

		public void SetParent(Transform newParent)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			position = worldPosition;
			rotation = worldRotation;
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		/// <summary>A child by name, or null.</summary>
		public Transform Find(string n) => children.FirstOrDefault(child => child.name == n);

		public Vector3 position
		{
			get => parent != null ? parent.TransformPoint(localPosition) : localPosition;
			set => localPosition = parent != null ? parent.InverseTransformPoint(value) : value;
		}

		/// <summary>A rotation that is set is normalised first, as Unity's is.</summary>
		public Quaternion rotation
		{
			get => parent != null ? parent.rotation * localRotation : localRotation;
			set
			{
				value = Quaternion.Normalize(value);
				localRotation = parent != null ? Quaternion.Inverse(parent.rotation) * value : value;
			}
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		public Vector3 localEulerAngles
		{
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler(value);
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;

		internal Vector3 lossyScale => parent != null ? Scaled(parent.lossyScale, localScale) : localScale;

		static Vector3 Scaled(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		internal Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPosition + localRotation * Scaled(localScale, point);
			return parent != null ? parent.TransformPoint(p) : p;
		}

		Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(localRotation) * ((parent != null ? parent.InverseTransformPoint(point) : point) - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		/// <summary>A vector from this transform's space to the world's, scale included.</summary>
		public Vector3 TransformVector(Vector3 vector)
		{
			Vector3 v = localRotation * Scaled(localScale, vector);
			return parent != null ? parent.TransformVector(v) : v;
		}

		/// <summary>Moves by the vector in this transform's own axes.</summary>
		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		/// <summary>Turns by the Euler angles about this transform's own axes.</summary>
		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler(eulers);
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}
	}
}

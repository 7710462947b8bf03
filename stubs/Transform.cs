// Stand-in for Unity's UnityEngine.Transform and Space: local position, rotation and scale under a parent, with
// world values through the parents, written from what src/ calls.
using System.Collections;
using System.Collections.Generic;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		internal Quaternion localRotation = Quaternion.identity;

		internal Transform()
		{
			localScale = Vector3.one;
		}

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; }

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 keptPosition = position;
				Quaternion keptRotation = rotation;
				Link(value);
				position = keptPosition;
				rotation = keptRotation;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : parentTransform.rotation.Inverse() * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		/// <summary>Along the object's own axes (its rotation, not its scale).</summary>
		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			Numerics.Vector3 step = relativeTo == Space.World ? translation.N : Numerics.Vector3.Transform(translation.N, rotation.q);
			position = new Vector3(position.N + step);
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}

		/// <summary>Turns in local space by Euler degrees.</summary>
		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}

		/// <summary>Turns position and rotation by angle degrees about a world point and axis.</summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = new Vector3(point.N + Numerics.Vector3.Transform(position.N - point.N, turn.q));
			rotation = turn * rotation;
		}

		/// <summary>The direct child of this name, active or not, or null.</summary>
		public Transform Find(string name)
		{
			foreach (Transform child in children)
				if (child.name == name)
					return child;
			return null;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		/// <summary>Makes value the parent, keeping the local values.</summary>
		internal void Link(Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}

		Vector3 TransformPoint(Vector3 point)
		{
			Vector3 inParent = new Vector3(localPosition.N + Numerics.Vector3.Transform(localScale.N * point.N, localRotation.q));
			return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
		}

		Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 inParent = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
			return new Vector3(Numerics.Vector3.Transform(inParent.N - localPosition.N, localRotation.Inverse().q) / localScale.N);
		}
	}
}

// Stand-in for the Unity engine (not Unity's code): the transform hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parent_;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return parent_; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			Vector3 s = lossyScale;
			if (parent_ != null)
				parent_.children.Remove(this);
			parent_ = newParent;
			if (newParent != null)
				newParent.children.Add(this);
			if (worldPositionStays)
			{
				rotation = r;
				Vector3 ps = newParent != null ? newParent.lossyScale : Vector3.one;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
				position = p;
			}
			if (gameObject.activeInHierarchy)
				gameObject.Activate();
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Vector3 lossyScale
		{
			// Scales multiply axis by axis, ignoring rotation; Unity's lossyScale and
			// TransformPoint use the full matrices, so results differ where a rotated ancestor is
			// scaled unevenly.
			get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parent_ == null ? localPosition : parent_.TransformPoint(localPosition); }
			set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}

		// Moves along the local axes.
		public void Translate(float x, float y, float z)
		{
			position += rotation * new Vector3(x, y, z);
		}

		public void Rotate(float x, float y, float z)
		{
			localRotation = localRotation * Quaternion.Euler(x, y, z);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		public void LookAt(Vector3 target)
		{
			LookAt(target, Vector3.up);
		}

		public void LookAt(Vector3 target, Vector3 up)
		{
			Vector3 forward = target - position;
			if (forward.sqrMagnitude > 0)
				rotation = Quaternion.LookRotation(forward, up);
		}

		internal RectTransform ToRect()
		{
			RectTransform rect = new RectTransform();
			rect.gameObject = gameObject;
			rect.localPosition = localPosition;
			rect.localRotation = localRotation;
			rect.localScale = localScale;
			rect.parent_ = parent_;
			rect.children = children;
			foreach (Transform child in children)
				child.parent_ = rect;
			if (parent_ != null)
				parent_.children[parent_.children.IndexOf(this)] = rect;
			gameObject.components[gameObject.components.IndexOf(this)] = rect;
			return rect;
		}
	}

	/// <summary>
	/// The anchored position is the local x and y.
	/// </summary>
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			// Unity measures this from the anchors' reference point, which equals local x and y
			// only when that point lies at the parent's pivot.
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}

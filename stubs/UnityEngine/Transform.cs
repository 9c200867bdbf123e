// Stand-in for the Unity engine: Transform, the position, rotation and scale of a GameObject in
// its hierarchy. A child's world position and rotation follow its parent's.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps local values and derives world ones by walking up the parent chain.
	/// </summary>
	public class Transform : Component
	{
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		Vector3 localPositionValue;
		Quaternion localRotationValue = Quaternion.identity;
		Vector3 localScaleValue = Vector3.one;

		public Vector3 localPosition
		{
			set { localPositionValue = value; }
		}

		public Vector3 localScale
		{
			get { return localScaleValue; }
			set { localScaleValue = value; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScaleValue : Vector3.Scale(parentTransform.lossyScale, localScaleValue); }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue); }
			set { localPositionValue = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue; }
			set { localRotationValue = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotationValue.eulerAngles; }
			set { localRotationValue = Quaternion.Euler(value); }
		}

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				bool wasActive = gameObject.activeInHierarchy;
				// Unlike Unity, localScale is left as it is, so the world scale changes under a
				// differently scaled parent.
				SetParentRaw(value);
				position = worldPosition;
				rotation = worldRotation;
				if (wasActive != gameObject.activeInHierarchy)
					Host.Activate(gameObject, !wasActive);
			}
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		internal void SetParentRaw(Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 scale = lossyScale;
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
		}
	}
}

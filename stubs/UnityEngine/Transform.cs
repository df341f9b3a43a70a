// Stand-in for Unity's Transform: a parent/child tree with local and world position and rotation
// (scale is kept but ignored).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localScale = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * localPos; }
			set { localPos = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>Setting the parent keeps the world position and rotation, as Unity does.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				detach ();
				if (value != null)
					attachTo (value);
				position = p;
				rotation = r;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void Translate (Vector3 translation)
		{
			position += rotation * translation;
		}

		public void Rotate (Vector3 eulers)
		{
			localRot = localRot * Quaternion.Euler (eulers.x, eulers.y, eulers.z);
		}

		public void Rotate (float x, float y, float z)
		{
			Rotate (new Vector3 (x, y, z));
		}

		internal void detach ()
		{
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = null;
		}

		/// <summary>Links under a parent keeping the local values (used by the host's builders and by cloning).</summary>
		internal void attachTo (Transform newParent)
		{
			detach ();
			parentTransform = newParent;
			newParent.children.Add (this);
		}

		internal void resetHierarchy ()
		{
			parentTransform = null;
			children = new List<Transform> ();
		}

		/// <summary>For the host: place under a parent at a local position, as a scene file does.</summary>
		public void setParentLocal (Transform newParent, Vector3 local)
		{
			if (newParent == null)
				detach ();
			else
				attachTo (newParent);
			localPos = local;
		}
	}

	public class RectTransform : Transform
	{
	}
}

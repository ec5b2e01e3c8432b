// Stand-in for Unity 4's Transform. Rotation is kept out of the position arithmetic:
// world position = parent position + parent scale * local position.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value); }
		}

		public int childCount { get { return m_Children.Count; } }

		public Vector3 position
		{
			get { return m_Parent is null ? localPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, localPosition); }
			set { localPosition = m_Parent is null ? value : Divide(value - m_Parent.position, m_Parent.lossyScale); }
		}

		public Vector3 lossyScale
		{
			get { return m_Parent is null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
		}

		public Vector3 eulerAngles
		{
			// Parent and local angles are added axis by axis, which agrees with Unity's composed
			// rotations only in simple cases such as turns about the same single axis; Unity also
			// wraps the result into 0 to 360.
			get { return m_Parent is null ? localEulerAngles : m_Parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = m_Parent is null ? value : value - m_Parent.eulerAngles; }
		}

		public Quaternion localRotation
		{
			get { return new Quaternion(localEulerAngles); }
			set { localEulerAngles = value.eulerAngles; }
		}

		void SetParent(Transform newParent)
		{
			if (ReferenceEquals(newParent, m_Parent))
				return;
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 worldPosition = position;
			Vector3 worldScale = lossyScale;
			if (!(m_Parent is null))
				m_Parent.m_Children.Remove(this);
			m_Parent = newParent;
			if (!(newParent is null))
				newParent.m_Children.Add(this);
			position = worldPosition;
			localScale = newParent is null ? worldScale : Divide(worldScale, newParent.lossyScale);
			World.ActivationChanged(gameObject, wasActive);
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}

		public void Translate(Vector3 translation)
		{
			position = position + translation;
		}

		public Transform Find(string name)
		{
			Transform found = this;
			foreach (string part in name.Split('/'))
			{
				Transform child = null;
				foreach (Transform t in found.m_Children)
				{
					if (t.name == part)
					{
						child = t;
						break;
					}
				}
				if (child is null)
					return null;
				found = child;
			}
			return found;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}
	}
}

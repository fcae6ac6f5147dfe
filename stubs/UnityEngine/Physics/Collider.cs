// Stand-in for UnityEngine.Collider and BoxCollider: keep the values set on them; nothing collides.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
	}
}

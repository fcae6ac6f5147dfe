// Stand-in for UnityEngine.Rigidbody and ForceMode: keeps the values set on it; forces move nothing; position and rotation are the transform's.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public class Rigidbody : Component
	{
		[SerializeField] Vector3 m_Velocity;
		[SerializeField] Vector3 m_AngularVelocity;
		[SerializeField] float m_Mass = 1f;
		[SerializeField] float m_Drag;
		[SerializeField] bool m_IsKinematic;
		/// <summary>
		/// This stays zero until set, while Unity works the centre of mass out from the attached
		/// colliders, so GetPointVelocity here turns about the transform's origin.
		/// </summary>
		[SerializeField] Vector3 m_CenterOfMass;

		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		public Vector3 angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; } }
		public float mass { get { return m_Mass; } set { m_Mass = value; } }
		public float drag { get { return m_Drag; } set { m_Drag = value; } }
		public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
		public Vector3 centerOfMass { get { return m_CenterOfMass; } set { m_CenterOfMass = value; } }

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force) { }
		public void AddForce(Vector3 force, ForceMode mode) { }
		public void AddForceAtPosition(Vector3 force, Vector3 position) { }
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { }

		public Vector3 GetPointVelocity(Vector3 worldPoint)
		{
			Vector3 worldCenter = transform.TransformPoint(m_CenterOfMass);
			return m_Velocity + Vector3.Cross(m_AngularVelocity, worldPoint - worldCenter);
		}
	}
}

// Stand-in for UnityEngine.WheelCollider and its value types: keeps torques, steering and suspension as set; the wheel
// never touches the ground unless a test puts it there with SetGroundHitForTest.
using System;

namespace UnityEngine
{
	public struct JointSpring
	{
		public float spring;
	}

	public struct WheelFrictionCurve
	{
		public float extremumSlip { get; set; }
		public float extremumValue { get; set; }
		public float asymptoteSlip { get; set; }
		public float asymptoteValue { get; set; }
		public float stiffness { get; set; }
	}

	public struct WheelHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float force { get; set; }
		public float forwardSlip { get; set; }
		public float sidewaysSlip { get; set; }
	}

	public class WheelCollider : Collider
	{
		[SerializeField] float m_MotorTorque;
		[SerializeField] float m_BrakeTorque;
		[SerializeField] float m_SteerAngle;
		[SerializeField] float m_Mass = 20f;
		[SerializeField] float m_Radius = 0.5f;
		[SerializeField] float m_WheelDampingRate = 0.25f;
		[SerializeField] float m_SuspensionDistance = 0.3f;
		[SerializeField] float m_ForceAppPointDistance;
		[SerializeField] Vector3 m_Center;
		[SerializeField] JointSpring m_SuspensionSpring = new JointSpring { spring = 35000f };
		[SerializeField] WheelFrictionCurve m_ForwardFriction = new WheelFrictionCurve { extremumSlip = 0.4f, extremumValue = 1f, asymptoteSlip = 0.8f, asymptoteValue = 0.5f, stiffness = 1f };
		[SerializeField] WheelFrictionCurve m_SidewaysFriction = new WheelFrictionCurve { extremumSlip = 0.2f, extremumValue = 1f, asymptoteSlip = 0.5f, asymptoteValue = 0.75f, stiffness = 1f };

		public float motorTorque { get { return m_MotorTorque; } set { m_MotorTorque = value; } }
		public float brakeTorque { get { return m_BrakeTorque; } set { m_BrakeTorque = value; } }
		public float steerAngle { get { return m_SteerAngle; } set { m_SteerAngle = value; } }
		/// <summary>
		/// Always 0 here, while Unity reports how fast the wheel turns.
		/// </summary>
		public float rpm { get { return 0f; } }
		public float mass { get { return m_Mass; } set { m_Mass = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		public float wheelDampingRate { get { return m_WheelDampingRate; } set { m_WheelDampingRate = value; } }
		public float suspensionDistance { get { return m_SuspensionDistance; } set { m_SuspensionDistance = value; } }
		public float forceAppPointDistance { get { return m_ForceAppPointDistance; } set { m_ForceAppPointDistance = value; } }
		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public JointSpring suspensionSpring { get { return m_SuspensionSpring; } set { m_SuspensionSpring = value; } }
		public WheelFrictionCurve forwardFriction { get { return m_ForwardFriction; } set { m_ForwardFriction = value; } }
		public WheelFrictionCurve sidewaysFriction { get { return m_SidewaysFriction; } set { m_SidewaysFriction = value; } }

		/// <summary>
		/// This only copies the transform, while Unity's pose also takes in suspension travel,
		/// steer angle and wheel spin.
		/// </summary>
		public void GetWorldPose(out Vector3 pos, out Quaternion quat)
		{
			pos = transform.position;
			quat = transform.rotation;
		}

		[NonSerialized] WheelHit? groundHit;

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = groundHit ?? default(WheelHit);
			return groundHit.HasValue;
		}

		// Stand-in only: a test puts the wheel on the ground as the physics would, with the contact it
		// makes (the surface's collider, the load, the slips); null lifts it off again.
		public void SetGroundHitForTest(WheelHit? hit)
		{
			groundHit = hit;
		}
	}
}

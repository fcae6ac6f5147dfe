// Stand-in for UnityEngine.Physics, RaycastHit, Collision and ContactPoint: there is no physics world, so a raycast hits nothing; the layer-collision matrix is kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider collider { get; set; }
		public Vector2 textureCoord { get; set; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
	}

	public class Collision
	{
		public Collider collider { get; set; }
		/// <summary>
		/// This is always the collider's GameObject here, while Unity gives the GameObject of the
		/// collider's Rigidbody when there is one.
		/// </summary>
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
		public Vector3 relativeVelocity { get; set; }
		public Vector3 impulse { get; set; }
	}

	public static class Physics
	{
		static readonly HashSet<int> ignoredLayerPairs = new HashSet<int>();

		public static bool Raycast(Ray ray, float maxDistance, int layerMask) { return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			return false;
		}

		static int LayerPair(int layer1, int layer2) { return Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2); }
		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31) throw new ArgumentException("layer numbers must be between 0 and 31");
			if (ignore) ignoredLayerPairs.Add(LayerPair(layer1, layer2));
			else ignoredLayerPairs.Remove(LayerPair(layer1, layer2));
		}
	}
}

// Stand-in for UnityEngine.Bounds.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Bounds
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}
	}
}

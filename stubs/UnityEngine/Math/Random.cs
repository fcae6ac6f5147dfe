// Stand-in for UnityEngine.Random: a static xorshift128 generator whose whole state can be saved and restored.
using System;

namespace UnityEngine
{
	public static class Random
	{
		[Serializable]
		public struct State
		{
			internal uint s0;
			internal uint s1;
			internal uint s2;
			internal uint s3;
		}

		static State current = Seeded(new System.Random().Next());

		static State Seeded(int seed)
		{
			State s = new State();
			s.s0 = (uint)seed;
			s.s1 = s.s0 * 1812433253u + 1u;
			s.s2 = s.s1 * 1812433253u + 1u;
			s.s3 = s.s2 * 1812433253u + 1u;
			return s;
		}

		public static State state
		{
			get { return current; }
			set { current = value; }
		}

		public static void InitState(int seed)
		{
			current = Seeded(seed);
		}

		static uint Next()
		{
			uint t = current.s0 ^ (current.s0 << 11);
			current.s0 = current.s1;
			current.s1 = current.s2;
			current.s2 = current.s3;
			current.s3 = current.s3 ^ (current.s3 >> 19) ^ t ^ (t >> 8);
			return current.s3;
		}

		// Uniform in [0, 1], both ends included.
		static float NextFloat()
		{
			return (Next() & 0x7FFFFFu) / 8388607f;
		}

		// Both ends inclusive; min greater than max works the same way.
		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (maxInclusive - minInclusive) * NextFloat();
		}

		// minInclusive..maxExclusive-1; equal bounds give min; if min > max the result lies in (max, min].
		public static int Range(int minInclusive, int maxExclusive)
		{
			if (minInclusive < maxExclusive)
			{
				long span = (long)maxExclusive - minInclusive;
				return (int)(minInclusive + Next() % span);
			}
			if (minInclusive > maxExclusive)
			{
				long span = (long)minInclusive - maxExclusive;
				return (int)(minInclusive - Next() % span);
			}
			return minInclusive;
		}
	}
}

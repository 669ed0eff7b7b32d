// Stand-in for the engine's Random: one shared, seedable generator (a System.Random).
using System;

namespace UnityEngine
{
	public static class Random
	{
		private static readonly object LOCK = new object();
		private static int _seed = Environment.TickCount;
		private static System.Random _generator = new System.Random(_seed);

		// Setting the seed restarts the sequence: the same seed gives the same values.
		public static int seed
		{
			get { lock (LOCK) return _seed; }
			set { InitState(value); }
		}

		public static void InitState(int seed)
		{
			lock (LOCK)
			{
				_seed = seed;
				_generator = new System.Random(seed);
			}
		}

		private static double Next01()
		{
			lock (LOCK) return _generator.NextDouble();
		}

		// 0.0 to 1.0.
		public static float value { get { return (float)Next01(); } }

		// min to max, both included.
		public static float Range(float min, float max)
		{
			return (float)(min + (max - min) * Next01());
		}

		// min included, max excluded; min when max <= min.
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			lock (LOCK) return _generator.Next(min, max);
		}

		// A uniformly spread point inside the circle of radius 1.
		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = Next01() * Math.PI * 2.0;
				double radius = Math.Sqrt(Next01());
				return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
			}
		}

		// A uniformly spread point inside the sphere of radius 1.
		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 dir = onUnitSphere;
				float radius = (float)Math.Pow(Next01(), 1.0 / 3.0);
				return dir * radius;
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				double z = Next01() * 2.0 - 1.0;
				double angle = Next01() * Math.PI * 2.0;
				double r = Math.Sqrt(1.0 - z * z);
				return new Vector3((float)(r * Math.Cos(angle)), (float)(r * Math.Sin(angle)), (float)z);
			}
		}
	}
}

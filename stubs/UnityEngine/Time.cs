// Stand-in for UnityEngine.Time: game time that advances only when the host steps a frame, by a
// fixed deltaTime (EngineHost.DeltaTime, default 1/30 s).
namespace UnityEngine
{
	public sealed class Time
	{
		internal static double s_time;
		internal static int s_frameCount;

		public static float time { get { return (float)s_time; } }
		public static float deltaTime { get { return EngineHost.DeltaTime; } }
		public static float realtimeSinceStartup { get { return (float)s_time; } }
		public static int frameCount { get { return s_frameCount; } }

		internal static void Advance()
		{
			s_frameCount++;
			s_time += EngineHost.DeltaTime;
		}

		internal static void ResetClock()
		{
			s_time = 0;
			s_frameCount = 0;
		}
	}
}

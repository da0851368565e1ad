// Stand-in of the Unity engine (UnityEngine): Time, the clock of the frame loop (see EngineLoop).
using System.Diagnostics;

namespace UnityEngine
{
	public static partial class Time
	{
		static readonly Stopwatch s_Clock = Stopwatch.StartNew();
		static float s_TimeScale = 1f;
		static float s_LevelLoadTime;

		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Returns deltaTime unchanged in this stub, whereas Unity returns a smoothed average of
		/// recent frame deltas.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedUnscaledDeltaTime { get { return fixedDeltaTime; } }
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static int frameCount { get; private set; }
		public static int renderedFrameCount { get { return frameCount; } }
		public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }
		public static float timeSinceLevelLoad { get { return time - s_LevelLoadTime; } }
		/// <summary>
		/// Only stored here; BeginFrame never reads it, while Unity then advances game time by
		/// 1/captureFramerate each frame.
		/// </summary>
		public static int captureFramerate { get; set; }
		public static bool inFixedTimeStep { get; internal set; }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void BeginFrame(float unscaledDelta)
		{
			if (unscaledDelta > maximumDeltaTime) unscaledDelta = maximumDeltaTime;
			if (unscaledDelta < 0f) unscaledDelta = 0f;
			frameCount++;
			unscaledDeltaTime = unscaledDelta;
			deltaTime = unscaledDelta * s_TimeScale;
			unscaledTime += unscaledDelta;
			time += deltaTime;
		}

		internal static void LevelLoaded() { s_LevelLoadTime = time; }

		internal static void Reset()
		{
			time = 0f;
			unscaledTime = 0f;
			deltaTime = 0f;
			unscaledDeltaTime = 0f;
			fixedTime = 0f;
			frameCount = 0;
			s_TimeScale = 1f;
			s_LevelLoadTime = 0f;
		}
	}
}

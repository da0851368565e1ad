// Stand-in of the Unity engine (UnityEngine): the frame loop the player runs (not an engine type of its own).
// Each frame: Start for new scripts, FixedUpdate, Update, Invoke calls, coroutines, LateUpdate, end-of-frame
// coroutines, pending destroys, then a pending scene load.
using System.Diagnostics;
using System.Threading;

namespace UnityEngine
{
	public static class EngineLoop
	{
		static readonly Stopwatch s_FrameClock = new Stopwatch();
		static bool s_QuitSent;

		// Seconds a frame lasts at least (the loop sleeps the rest); 0 runs frames back to back.
		public static float frameDuration = 1f / 60f;

		// When above 0, every frame advances Time by this many seconds instead of the real time elapsed.
		public static float simulatedDeltaTime;

		public static bool quitRequested { get { return Application.s_QuitRequested; } }

		// Runs one frame.
		public static void RunFrame()
		{
			float delta;
			if (simulatedDeltaTime > 0f) delta = simulatedDeltaTime;
			else if (!s_FrameClock.IsRunning) delta = frameDuration > 0f ? frameDuration : 0.02f;
			else delta = (float)s_FrameClock.Elapsed.TotalSeconds;
			s_FrameClock.Restart();
			Time.BeginFrame(delta);

			SceneState.RunStarts();
			int steps = 0;
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time && steps++ < 5)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.inFixedTimeStep = true;
				SceneState.RunMessage("FixedUpdate");
				Time.inFixedTimeStep = false;
			}
			if (Time.fixedTime + Time.fixedDeltaTime <= Time.time) Time.fixedTime = Time.time;
			SceneState.RunMessage("Update");
			Invokes.Run();
			Coroutines.Run(false);
			SceneState.RunStarts();
			SceneState.RunMessage("LateUpdate");
			Coroutines.Run(true);
			SceneState.RunDestroys();
			SceneState.RunPendingLoad();

			if (!simulatedDeltaTime.Equals(0f) || frameDuration <= 0f) return;
			double rest = frameDuration - s_FrameClock.Elapsed.TotalSeconds;
			if (rest > 0) Thread.Sleep(System.TimeSpan.FromSeconds(rest));
		}

		// Runs frames until the count is reached or Application.Quit is called; returns the frames run.
		public static int Run(int frames)
		{
			int run = 0;
			while (run < frames && !Application.s_QuitRequested)
			{
				RunFrame();
				run++;
			}
			if (Application.s_QuitRequested) SendQuit();
			return run;
		}

		// Runs frames until the condition holds, Application.Quit is called or maxFrames is reached; returns whether
		// the condition holds.
		public static bool RunUntil(System.Func<bool> condition, int maxFrames)
		{
			int run = 0;
			while (!condition() && run < maxFrames && !Application.s_QuitRequested)
			{
				RunFrame();
				run++;
			}
			if (Application.s_QuitRequested) SendQuit();
			return condition();
		}

		// Sends OnApplicationPause to every active script.
		public static void Pause(bool paused) { Messages.Broadcast("OnApplicationPause", paused, true); }

		// Sends OnApplicationFocus to every active script.
		public static void Focus(bool focused) { Messages.Broadcast("OnApplicationFocus", focused, true); }

		static void SendQuit()
		{
			if (s_QuitSent) return;
			s_QuitSent = true;
			Messages.Broadcast("OnApplicationQuit", null, false);
		}

		// Empties the scene and sets the clock and Application.Quit back, for a new run in the same process.
		public static void Reset()
		{
			SceneState.Reset();
			Time.Reset();
			s_FrameClock.Reset();
			Application.s_QuitRequested = false;
			s_QuitSent = false;
		}
	}
}

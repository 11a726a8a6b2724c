// Stand-in for the Unity engine (not Unity's code): Time, advanced by EngineHost.Step.
namespace UnityEngine
{
	public static class Time
	{
		static float s_Time, s_DeltaTime, s_UnscaledDelta, s_Real, s_FixedTime, s_LevelLoadTime, s_SmoothDelta;
		static float s_TimeScale = 1.0f;
		static bool s_InFixedStep;
		static int s_FrameCount;

		public static float fixedDeltaTime = 0.02f;

		public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }
		public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : s_DeltaTime; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDelta; } }
		public static float smoothDeltaTime { get { return s_SmoothDelta; } }
		/// <summary>
		/// realtimeSinceStartup here is only the sum of the deltas passed to BeginFrame, so it
		/// stands still within a frame, unlike Unity, which reads the real clock.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_Real; } }
		public static float timeSinceLevelLoad { get { return s_Time - s_LevelLoadTime; } }
		public static int frameCount { get { return s_FrameCount; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0.0f ? 0.0f : value; }
		}

		internal static void BeginFrame(float unscaledDelta)
		{
			s_UnscaledDelta = unscaledDelta;
			s_Real += unscaledDelta;
			s_DeltaTime = unscaledDelta * s_TimeScale;
			s_Time += s_DeltaTime;
			s_SmoothDelta = s_FrameCount == 0 ? s_DeltaTime : s_SmoothDelta * 0.8f + s_DeltaTime * 0.2f;
			s_FrameCount++;
		}

		internal static bool BeginFixedStep()
		{
			if (s_FixedTime + fixedDeltaTime > s_Time + 1e-5f)
				return false;
			s_FixedTime += fixedDeltaTime;
			s_InFixedStep = true;
			return true;
		}

		internal static void EndFixedStep()
		{
			s_InFixedStep = false;
		}

		internal static void OnLevelLoaded()
		{
			s_LevelLoadTime = s_Time;
		}

		internal static void Reset()
		{
			s_Time = s_DeltaTime = s_UnscaledDelta = s_Real = s_FixedTime = s_LevelLoadTime = s_SmoothDelta = 0.0f;
			s_TimeScale = 1.0f;
			s_FrameCount = 0;
			s_InFixedStep = false;
		}
	}
}

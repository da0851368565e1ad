// Stand-in of the Unity engine (UnityEngine.Profiling): Profiler, no profiler runs; sizes and samples are zero.
namespace UnityEngine.Profiling
{
	public sealed partial class Profiler
	{
		public static bool enabled { get; set; }
		public static long GetRuntimeMemorySizeLong(Object o) { return 0; }
		public static long GetTotalAllocatedMemoryLong() { return System.GC.GetTotalMemory(false); }
		public static long GetMonoUsedSizeLong() { return System.GC.GetTotalMemory(false); }
		public static void BeginSample(string name) { }
		public static void EndSample() { }
	}
}

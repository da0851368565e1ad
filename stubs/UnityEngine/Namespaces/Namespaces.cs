// Stand-in of the Unity engine: the engine namespaces the scripts name in using lines only; each holds one small
// type of the engine so that the namespace exists.
using System;

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public partial class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
		public string oldName { get; private set; }
	}
}

namespace UnityEngine.Assertions
{
	public static partial class Assert
	{
		public static void IsTrue(bool condition) { if (!condition) Debug.LogError("Assertion failed: Value was False"); }
		public static void IsTrue(bool condition, string message) { if (!condition) Debug.LogError("Assertion failed: " + message); }
		public static void IsFalse(bool condition) { if (condition) Debug.LogError("Assertion failed: Value was True"); }
		public static void IsNotNull(object value) { if (value == null) Debug.LogError("Assertion failed: Value was Null"); }
		public static void IsNull(object value) { if (value != null) Debug.LogError("Assertion failed: Value was not Null"); }
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off = 0,
		On = 1,
		TwoSided = 2,
		ShadowsOnly = 3
	}
}

namespace UnityEditor
{
	public sealed partial class EditorApplication
	{
		public static bool isPlaying { get { return true; } }
		public static bool isPaused { get; set; }
	}
}

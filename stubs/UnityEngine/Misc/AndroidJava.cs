// Stand-in of the Unity engine (UnityEngine): the Java bridge of Android builds. There is no Java here: calls do
// nothing and answer the default value (null for objects), but UnityPlayer's currentActivity, the game's activity
// with the platform's SDK behind it, which answers as AndroidActivity.cs says.
using System;

namespace UnityEngine
{
	public partial class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		internal string className { get; private set; }

		public virtual void Call(string methodName, params object[] args) { }
		public virtual T Call<T>(string methodName, params object[] args) { return default(T); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public void Set<T>(string fieldName, T val) { }
		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && AndroidActivity.Current is T)
				return (T)(object)AndroidActivity.Current;
			return default(T);
		}
		public void SetStatic<T>(string fieldName, T val) { }
		public IntPtr GetRawObject() { return IntPtr.Zero; }
		public IntPtr GetRawClass() { return IntPtr.Zero; }
		public void Dispose() { }
	}

	public partial class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public delegate void AndroidJavaRunnable();

	public partial class AndroidJavaProxy
	{
		public readonly AndroidJavaClass javaInterface;
		public AndroidJavaProxy(string javaInterface) { this.javaInterface = new AndroidJavaClass(javaInterface); }
		public virtual AndroidJavaObject Invoke(string methodName, object[] args) { return null; }
	}
}

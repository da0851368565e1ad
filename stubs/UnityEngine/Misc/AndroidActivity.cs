// Stand-in of the Java side of an Android build: the game's activity (UnityPlayer.currentActivity) and the platform's
// SDK behind it (sign-in, payment, web pages), which are not rebuilt. It answers as such an SDK answers, by
// UnitySendMessage to the object the game names for it (AndroidFunctionLinker), a frame after the call: Init
// succeeds; Login and ChangeAccount sign in this machine's account (the environment's USER); Pay answers unpaid, as
// no payment is made here; GetPid and GetGid answer no channel ("-1"); every other call (OpenWeb,
// YSDKImmersiveIconApiPerform...) is logged and answers the default value.
using System;
using System.Collections;

namespace UnityEngine
{
	public sealed class AndroidActivity : AndroidJavaObject
	{
		const string Receiver = "AndroidFunctionLinker";

		internal static readonly AndroidActivity Current = new AndroidActivity();

		AndroidActivity() : base("com.unity3d.player.UnityPlayerActivity") { }

		// The account signed in on this machine.
		static string Account
		{
			get { return Environment.GetEnvironmentVariable("USER") ?? Environment.UserName; }
		}

		public override void Call(string methodName, params object[] args)
		{
			Debug.Log("Android activity: " + methodName + "(" + string.Join(", ", args) + ")");
			switch (methodName)
			{
				case "Init":
					Answer("OnInitSuccess", "");
					break;
				case "Login":
				case "ChangeAccount":
					// user:id:token:time stamp:adolescent, as the sign-in answers.
					Answer(methodName == "Login" ? "OnLoginSuccess" : "OnChangeAccountSuccess", Account + ":" + Account + ":"
						+ Guid.NewGuid().ToString("N") + ":" + DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ":0");
					break;
				case "Pay":
					// The order id first; the payment's own message after "msg:".
					Answer("OnPayBackFailed", args[0] + ";msg:Not paid");
					break;
			}
		}

		public override T Call<T>(string methodName, params object[] args)
		{
			Debug.Log("Android activity: " + methodName + "(" + string.Join(", ", args) + ")");
			if (methodName == "GetPid" || methodName == "GetGid")
			{
				// No platform channel or game: "-1", as the game takes a missing one.
				return (T)(object)"-1";
			}
			return default(T);
		}

		static void Answer(string method, string info)
		{
			GameObject receiver = GameObject.Find(Receiver);
			if (receiver != null)
			{
				receiver.GetComponent<MonoBehaviour>().StartCoroutine(Later(receiver, method, info));
			}
		}

		static IEnumerator Later(GameObject receiver, string method, string info)
		{
			yield return null;
			receiver.SendMessage(method, info);
		}
	}
}

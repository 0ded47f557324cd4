using UnityEngine;

namespace AlneZo
{
	internal static class AndroidNativeShare
	{
		private static readonly string ANDROID_JAVA_UTILITY_CLASS = "com.phoenix.helper.sharehelper";

		/// <summary>
		/// Android only; the named Java class must be present in the build.
		/// </summary>
		internal static void ShareImage(string imagePath, string message, string subject = "")
		{
			AndroidUtil.CallJavaStaticMethod(ANDROID_JAVA_UTILITY_CLASS, "ShareImage", imagePath, message, subject);
		}

		internal static void ShareTextOrURL(string textOrURL, string subject = "")
		{
			AndroidUtil.CallJavaStaticMethod(ANDROID_JAVA_UTILITY_CLASS, "Share", textOrURL, subject);

		}
	}

	internal static class AndroidUtil
	{
		internal static void CallJavaStaticMethod(string className, string method, params object[] args)
		{
			AndroidJavaObject activity;

			using (AndroidJavaClass unityActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				activity = unityActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
			}

			AndroidJavaClass targetClass = new AndroidJavaClass(className);

			// The call is queued on the Android UI thread and this method returns before it runs,
			// so targetClass and activity are disposed inside the runnable, after the call.
			activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
			{
				targetClass.CallStatic(method, args);
				targetClass.Dispose();
				activity.Dispose();
			}));
		}
	}
}

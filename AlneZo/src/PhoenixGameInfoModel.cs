/*
 * Loads the game-info JSON stored under GameInfo, substituting and saving a built-in default when
 * the stored string is empty. SetData parses it with JsonUtility and copies the shared page link
 * as-is. It takes ShareMessage, FbAppLink and HomePage from the Android block on Android or from
 * the iOS block on any other platform, each passed to DefaultValues with its hard-coded default.
 */
using UnityEngine;
using AlneZo;

public class PhoenixGameInfoModel : MonoBehaviour
{
	[System.Serializable]
	public struct RootGameInfoObject
	{
		public string FbPageLink;
		public Data Android;
		public Data iOS;

		[System.Serializable]
		public struct Data
		{
			public string ShareMessage;
			public string FbAppLink;
			public string HomePage;
		}
	}

	/// <summary>
	/// Platform defaults. They must stay above DefaultString, because static initializers run in
	/// textual order and DefaultString joins these fields into its text.
	/// </summary>
	private static string Both_Facebook_Page_Link = "https://www.facebook.com/DiscoBarberCuttingGames/";

	private static string Android_ShareMessage = string.Empty;
	private static string Android_FbAppLink = "fb://page/1021814561499864";
	private static string Android_HomePage = string.Empty;

	private static string iOS_ShareMessage = string.Empty;
	private static string iOS_FbAppLink = "fb://page/278409592358541";
	private static string iOS_HomePage = "https://alnezo.net/mobilegames/pageViewReviewPromotion.php";



	internal static string Facebook_Page_Link = string.Empty;

	internal static string ShareMessage = string.Empty;
	internal static string FbAppLink = string.Empty;

	internal static string HomePage = string.Empty;


	/// <summary>
	/// Fixed values that SetData does not load from storage.
	/// </summary>
	internal static string GameName = "Disco Barber Shop";


	internal static string IosAppId = "1584369732";



	internal static bool isStartGame = true;




	/// <summary>
	/// Values are inserted without escaping, so the defaults must not contain double quotes or
	/// backslashes.
	/// </summary>
	private static string DefaultString = "{\"FbPageLink\":\"" + Both_Facebook_Page_Link + "\",\"Android\": {          \"ShareMessage\": \"" + Android_ShareMessage + "\"," + "          \"FbAppLink\": \"" + Android_FbAppLink + "\"," + "          \"HomePage\": \"" + Android_HomePage + "\"" + "    }," + "    \"iOS\": {" + "          \"ShareMessage\": \"" + iOS_ShareMessage + "\"," + "          \"FbAppLink\": \"" + iOS_FbAppLink + "\"," + "          \"HomePage\": \"" + iOS_HomePage + "\"" + "    } }";

	public static void SetData()
	{
		string _JsonString = DatabaseScript.GetDataWithoutKey("GameInfo", string.Empty);

		if (_JsonString == string.Empty)
		{
			_JsonString = DefaultString;
		}

		DatabaseScript.SetDataWithoutKey("GameInfo", _JsonString, true);


		RootGameInfoObject dataArray = JsonUtility.FromJson<RootGameInfoObject>(_JsonString);

		{
			// Unlike the per-platform fields, the page link gets no default and is whatever the
			// parsed JSON holds for FbPageLink.
			Facebook_Page_Link = dataArray.FbPageLink;

			if (Application.platform == RuntimePlatform.Android)
			{
				ShareMessage = DefaultValues.String(dataArray.Android.ShareMessage, Android_ShareMessage);
				FbAppLink = DefaultValues.String(dataArray.Android.FbAppLink, Android_FbAppLink);
				HomePage = DefaultValues.String(dataArray.Android.HomePage, Android_HomePage);
			}
			else
			{
				ShareMessage = DefaultValues.String(dataArray.iOS.ShareMessage, iOS_ShareMessage);
				FbAppLink = DefaultValues.String(dataArray.iOS.FbAppLink, iOS_FbAppLink);
				HomePage = DefaultValues.String(dataArray.iOS.HomePage, iOS_HomePage);


			}
		}


	}
}

/*
 * Loads two JSON strings from DatabaseScript storage, a settings record and a games list, and
 * substitutes built-in default JSON when either stored string is empty, writing the result back
 * under the same key. SetData parses both with JsonUtility and uses the Android block when running
 * on Android and the iOS block on every other platform. It copies the settings into the static
 * IsShow, MiniSec, IsLabelShow and Message fields and appends one CrossPromoGamesList per game to
 * the shared static crossList.
 */
using System.Collections.Generic;
using UnityEngine;
using AlneZo;

public class PhoenixCrossPromoModel : MonoBehaviour
{
	/// <summary>
	/// Matches the settings JSON for JsonUtility. Every Data value is a string, including the flags
	/// and seconds, so the JSON holds them quoted, for example "true" and "30".
	/// </summary>
	[System.Serializable]
	public struct RootCrossPromoObject
	{
		public CrossPromoConfig Config;

		[System.Serializable]
		public struct CrossPromoConfig
		{
			public Data Android;
			public Data iOS;
		}

		[System.Serializable]
		public struct Data
		{
			public string isShow;
			public string MiniSec;
			public string isLabel;
			public string Message;
		}
	}

	/// <summary>
	/// Matches the games-list JSON. Android entries carry a package Bundle, iOS entries carry a
	/// store link and a URL schema instead, and both carry an icon field.
	/// </summary>
	[System.Serializable]
	public struct RootCrossPromoListObject
	{
		public CrossPromoGames Games;

		[System.Serializable]
		public struct CrossPromoGames
		{

			public AndroidGame[] Android;
			public IOSGame[] iOS;
		}

		[System.Serializable]
		public struct AndroidGame
		{
			public string Name;
			public string Bundle;
			public string ic_Android;
		}

		[System.Serializable]
		public struct IOSGame
		{
			public string Name;
			public string iOSStorelink;
			public string urlschema_iOS;
			public string ic_iOS;


		}


	}

	/// <summary>
	/// A flattened entry that works on either platform. SetData fills only the current platform's
	/// fields, so the other platform's string properties stay null, and Icon and IsDownloaded are
	/// not set here.
	/// </summary>
	public class CrossPromoGamesList
	{
		public string Name { get; set; }
		public string Bundle { get; set; }
		public string iOSStorelink { get; set; }
		public string urlschema_iOS { get; set; }
		public string ic_Android { get; set; }
		public string ic_iOS { get; set; }


		public Texture2D Icon { get; set; }

		public bool IsDownloaded { get; set; }
	}

	/// <summary>
	/// SetData only appends entries to this list.
	/// </summary>
	internal static List<CrossPromoGamesList> crossList = new List<CrossPromoGamesList>();



	/// <summary>
	/// Hard-coded defaults. They must stay declared above DefaultString, because static
	/// initializers run in textual order and DefaultString reads these fields while it is built.
	/// </summary>
	private static bool Android_isShow = true;
	private static string Android_MiniSec = "30";
	private static bool Android_isLabel = true;
	private static string Android_Message = "Be the first to download our games";

	private static bool iOS_isShow = true;
	private static string iOS_MiniSec = "30";
	private static bool iOS_isLabel = false;
	private static string iOS_Message = "Be the first to download our games";




	/// <summary>
	/// Effective values for the current platform, filled by SetData; until then MiniSec is 0 and
	/// Message is empty.
	/// </summary>
	internal static bool IsShow = true;
	internal static int MiniSec = 0;
	internal static bool IsLabelShow = false;
	internal static string Message = string.Empty;



	/// <summary>
	/// Bools are written through ToString().ToLower(), so true becomes "true" and not "True".
	/// Messages are inserted without escaping, so a default message must contain no double quote or
	/// backslash.
	/// </summary>
	private static string DefaultString = "{\"Config\": {  \"Android\": {" + "\"isShow\": \"" + Android_isShow.ToString().ToLower() + "\"" + "," + " " + "\"MiniSec\": \"" + Android_MiniSec + "\"" + "," + " " + "\"isLabel\": \"" + Android_isLabel.ToString().ToLower() + "\"" + "," + " " + "\"Message\": \"" + Android_Message + "\"" + " " + "}, \"iOS\": {" + " \"isShow\": \"" + iOS_isShow.ToString().ToLower() + "\"" + "," + " " + "\"MiniSec\": \"" + iOS_MiniSec + "\"" + "," + " " + "\"isLabel\": \"" + iOS_isLabel.ToString().ToLower() + "\"" + "," + " " + "\"Message\": \"" + iOS_Message + "\"" + " " + "} } }";

	/// <summary>
	/// Fallback list with three entries per platform, all with empty icon fields.
	/// </summary>
	private static string DefaultListString = "{ \"Games\" : {  \"Android\": [ { \"Name\": \"Disco Barber Cutting Games\", \"Bundle\": \"com.phoenix.discobarbershop\", \"ic_Android\": \"\"},{ \"Name\": \"Disco Barber Cutting Games\", \"Bundle\": \"com.phoenix.discobarbershop\", \"ic_Android\": \"\"},{ \"Name\": \"Disco Barber Cutting Games\", \"Bundle\": \"com.phoenix.discobarbershop\", \"ic_Android\": \"\"} ],  \"iOS\": [ { \"Name\": \"Disco Barber Cutting Games\", \"iOSStorelink\": \"https://apps.apple.com/app/id1584369732\", \"urlschema_iOS\": \"\", \"ic_iOS\": \"\"},{ \"Name\": \"Disco Barber Cutting Games\", \"iOSStorelink\": \"https://apps.apple.com/app/id1584369732\", \"urlschema_iOS\": \"\", \"ic_iOS\": \"\"},{ \"Name\": \"Disco Barber Cutting Games\", \"iOSStorelink\": \"https://apps.apple.com/app/id1584369732\", \"urlschema_iOS\": \"\", \"ic_iOS\": \"\"} ] } }";

	public static void SetData()
	{
		// An empty result means nothing is stored yet. The default JSON then replaces it and is
		// saved, so later runs read the stored copy.
		string _JsonString = DatabaseScript.GetDataWithoutKey("GameCrossPromo", string.Empty);
		if (_JsonString == string.Empty)
		{
			_JsonString = DefaultString;
		}
		DatabaseScript.SetDataWithoutKey("GameCrossPromo", _JsonString, true);


		// Malformed stored JSON makes JsonUtility throw here, which ends SetData before any static
		// field changes.
		RootCrossPromoObject dataArray = JsonUtility.FromJson<RootCrossPromoObject>(_JsonString);
		
		{

			// Every platform other than Android, the editor included, takes the iOS block.
			if (Application.platform == RuntimePlatform.Android)
			{

				// Each stored string is handed to DefaultValues together with its hard-coded
				// default, with bools given in the same lowercase form that DefaultString uses.
				IsShow = DefaultValues.Bool(dataArray.Config.Android.isShow, Android_isShow.ToString().ToLower());
				MiniSec = DefaultValues.Int(dataArray.Config.Android.MiniSec, Android_MiniSec);
				IsLabelShow = DefaultValues.Bool(dataArray.Config.Android.isLabel, Android_isLabel.ToString().ToLower());
				Message = DefaultValues.String(dataArray.Config.Android.Message, Android_Message);
			}
			else
			{
				
				IsShow = DefaultValues.Bool(dataArray.Config.iOS.isShow, iOS_isShow.ToString().ToLower());
				MiniSec = DefaultValues.Int(dataArray.Config.iOS.MiniSec, iOS_MiniSec);
				IsLabelShow = DefaultValues.Bool(dataArray.Config.iOS.isLabel, iOS_isLabel.ToString().ToLower());
				Message = DefaultValues.String(dataArray.Config.iOS.Message, iOS_Message);
			}
		}

		
		string _JsonString1 = DatabaseScript.GetDataWithoutKey("GameCrossList", string.Empty);
		if (_JsonString1 == string.Empty)
		{
			_JsonString1 = DefaultListString;
		}
		DatabaseScript.SetDataWithoutKey("GameCrossList", _JsonString1, true);


		RootCrossPromoListObject dataArray1 = JsonUtility.FromJson<RootCrossPromoListObject>(_JsonString1);
		
		{

			

			// Adds one entry per game in the platform's array, in array order; the default list
			// yields three.
			if (Application.platform == RuntimePlatform.Android)
			{
				for (int i = 0; i < dataArray1.Games.Android.Length; i++)
				{
					crossList.Add(new CrossPromoGamesList
					{
						Name = dataArray1.Games.Android[i].Name,
						Bundle = dataArray1.Games.Android[i].Bundle,
						ic_Android = dataArray1.Games.Android[i].ic_Android
					});
				}

			}
			else
			{
				for (int i = 0; i < dataArray1.Games.iOS.Length; i++)
				{
					crossList.Add(new CrossPromoGamesList
					{
						Name = dataArray1.Games.iOS[i].Name,
						iOSStorelink = dataArray1.Games.iOS[i].iOSStorelink,
						urlschema_iOS = dataArray1.Games.iOS[i].urlschema_iOS,
						ic_iOS = dataArray1.Games.iOS[i].ic_iOS
					});
				}
			}
		}


	}
}

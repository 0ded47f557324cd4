/*
 * On Android, records in external storage that this app ran on a given day, but only when a target
 * app, MarketModel.Download_BundleId, is installed. NewDate and GetImpressionCount only lead to
 * CheckFile. CheckFile needs the target package to be present and write permission to be granted,
 * then keeps a JSON file named after the target bundle. It updates this app's date in that file or
 * appends a new entry. checkPackageAppIsPresent caches its answer as a string in
 * MarketModel.alreadyCheckpackage.
 */
using AlneZo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class MarketingScript : Singleton<MarketingScript>
{
    #region GetImpressionCount
    static int cnt = 0;
    public static void NewDate()
    {
        GetImpressionCount();
    }

    public static void GetImpressionCount()
    {
        CheckFile();
    }

    public static bool checkPackageAppIsPresent()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // An empty cache means the package list has not been searched yet. A match caches
            // ProjectParam.True, and a full search without one falls through to cache
            // ProjectParam.False.
            if (MarketModel.alreadyCheckpackage == string.Empty)
            {
                var launch = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                var notification = launch.GetStatic<AndroidJavaObject>("currentActivity");
                var obj_Activity = notification.Call<AndroidJavaObject>("getPackageManager");
                // Walks the installed-package list and compares each packageName with
                // Download_BundleId. An empty bundle id never matches.
                var intentObject = obj_Activity.Call<AndroidJavaObject>("getInstalledPackages", 0);
                var count = intentObject.Call<int>("size");
                for (int i = 0; i < count; i++)
                {
                    var intentObject2 = intentObject.Call<AndroidJavaObject>("get", i);
                    var t = intentObject2.Get<string>("packageName");
                    if (MarketModel.Download_BundleId != string.Empty && t.CompareTo(MarketModel.Download_BundleId) == 0)
                    {
                        MarketModel.alreadyCheckpackage = ProjectParam.True;
                        return true;
                    }
                }
            }
            else
            {
                // After the first search, the cached string is turned back into a bool instead of
                // searching again.
                return Convert.ToBoolean(MarketModel.alreadyCheckpackage);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            MarketModel.alreadyCheckpackage = ProjectParam.False;
            return false;
        }
        MarketModel.alreadyCheckpackage = ProjectParam.False;
        return false;
    }

    /// <summary>
    /// Returns ProjectParam.YesThisIsEditor in the editor, the Settings.Secure android_id on an
    /// Android device, and an empty string on other devices.
    /// </summary>
    internal static string GetDeviceID()
    {
        if (!Application.isEditor)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                var launch = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                var notification = launch.GetStatic<AndroidJavaObject>("currentActivity");
                var contentResolver = notification.Call<AndroidJavaObject>("getContentResolver");
                AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
                return secure.CallStatic<string>("getString", contentResolver, "android_id");
            }
            else
            {
                return string.Empty;
            }
        }
        return ProjectParam.YesThisIsEditor;
    }

    public static void CheckFile()
    {
        // In the editor, Application.platform reports the editor platform rather than Android, so
        // the method returns here there.
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        if (!Application.isEditor)
        {
            if(!checkPackageAppIsPresent())
            {
                return;
            }
            if (!PhoenixAndroidPermission.Instance.RequestPermission(AndroidPermission.WRITE_EXTERNAL_STORAGE))
            {
                return;
            }
        }

        string temp = string.Empty;
        // With no target bundle id, nothing is read or written.
        if (MarketModel.Download_BundleId != string.Empty)
        {
            MarketDownloadRootObject MarketDownloadRootObject = new MarketDownloadRootObject();
            // Starting content: a single Apps entry holding this app's identifier and today's date
            // in Format_DateD.
            string FirstTimeJson = "{\"Apps\":[{\"App\":" + '"' + Application.identifier + '"'+ ",\"Date\":"+'"'+DateTime.Now.ToString(ProjectParam.Format_DateD)+'"'+"}]}";
            // The file name is the bundle id with dots turned into underscores plus
            // ProjectParam.Json, so "a.b.c" gives "a_b_c" followed by that suffix.
            temp = MarketModel.Download_BundleId.Replace('.', '_');
            string directoryPath = GetAndroidExternalStoragePath() + ProjectParam.Slash + MarketModel.Download_FolderName;
            string MarketDownloadFilePath = GetAndroidExternalStoragePath() + ProjectParam.Slash + MarketModel.Download_FolderName + ProjectParam.Slash + temp + ProjectParam.Json;

            // Four cases: no directory creates it and starts from FirstTimeJson; no file creates
            // an empty one and starts from FirstTimeJson; an empty file starts from FirstTimeJson;
            // otherwise the file is parsed and updated.
            if (Directory.Exists(directoryPath))
            {
                if (File.Exists(MarketDownloadFilePath))
                {
                    string MarketDownloadReadFile = File.ReadAllText(MarketDownloadFilePath);
                    if (MarketDownloadReadFile != string.Empty)
                    {
                        MarketDownloadRootObject = JsonUtility.FromJson<MarketDownloadRootObject>(MarketDownloadReadFile);
                        // If this app already has an entry, every matching entry's Date is set to
                        // today.
                        List<Apps1> filterBundleList = MarketDownloadRootObject.Apps.Where(a => a.App == Application.identifier).ToList();
                        if (filterBundleList.Count > 0)
                        {
                            for (int i = 0; i < MarketDownloadRootObject.Apps.Length; i++)
                            {
                                if (MarketDownloadRootObject.Apps[i].App == Application.identifier)
                                {
                                    MarketDownloadRootObject.Apps[i].Date = DateTime.Now.ToString(ProjectParam.Format_DateD);
                                }
                            }
                        }
                        else
                        {
                            // Otherwise the array grows by one, for example from 2 to 3 entries.
                            // The old App and Date values are copied back, and the last slot gets
                            // this app and today's date.
                            Apps1[] tempDownloadCountJson = new Apps1[MarketDownloadRootObject.Apps.Length];
                            Array.Copy(MarketDownloadRootObject.Apps, tempDownloadCountJson, MarketDownloadRootObject.Apps.Length);
                            MarketDownloadRootObject.Apps = new Apps1[MarketDownloadRootObject.Apps.Length + 1];
                            for (int i = 0; i < tempDownloadCountJson.Length; i++)
                            {
                                MarketDownloadRootObject.Apps[i].App = tempDownloadCountJson[i].App;
                                MarketDownloadRootObject.Apps[i].Date = tempDownloadCountJson[i].Date;
                            }
                            MarketDownloadRootObject.Apps[MarketDownloadRootObject.Apps.Length - 1].App = Application.identifier;
                            MarketDownloadRootObject.Apps[MarketDownloadRootObject.Apps.Length - 1].Date = DateTime.Now.ToString(ProjectParam.Format_DateD);
                        }
                    }
                    else
                    {
                        MarketDownloadRootObject = JsonUtility.FromJson<MarketDownloadRootObject>(FirstTimeJson);
                    }
                }
                else
                {
                    File.WriteAllText(MarketDownloadFilePath, string.Empty);
                    MarketDownloadRootObject = JsonUtility.FromJson<MarketDownloadRootObject>(FirstTimeJson);
                }
            }
            else
            {
                Directory.CreateDirectory(directoryPath);
                MarketDownloadRootObject = JsonUtility.FromJson<MarketDownloadRootObject>(FirstTimeJson);
                string customJsonFile = JsonUtility.ToJson(MarketDownloadRootObject);
                File.WriteAllText(MarketDownloadFilePath, customJsonFile);
            }

            string CustomJson = JsonUtility.ToJson(MarketDownloadRootObject);
            // Runs after every branch, so the file always ends up holding the serialized result.
            File.WriteAllText(MarketDownloadFilePath, CustomJson);
        }
    }

    /// <summary>
    /// Asks android.os.Environment for the external storage root. If any step throws, the exception
    /// message is returned in place of a path.
    /// </summary>
    public static string GetAndroidExternalStoragePath()
    {
        string directoryPath = string.Empty;
        try
        {
            var jc = new AndroidJavaClass("android.os.Environment");
            directoryPath = jc.CallStatic<AndroidJavaObject>("getExternalStorageDirectory").Call<string>("getAbsolutePath");
            return directoryPath;
        }
        catch (Exception e)
        {
            return e.Message;
        }
    }
    #endregion
}

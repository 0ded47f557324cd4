/*
 * Resolves the player's continent and country name from a geo lookup and a bundled country table.
 * SetData loads and decrypts the table into rootCountry, then calls GetGeoDetail. GetGeoDetail
 * fills countryDetail from a stored "country" record, a web request or blanks, then matches its
 * countryCode against the table's iso_2 codes. GetCountryNameByCountryCode reads the same table,
 * so SetData must have run before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlneZo;

public class CountryModel
{
    internal static global::GeoJson countryDetail;

    internal static RootCountryObject rootCountry;

    /// <summary>The geo lookup service's address.</summary>
    public static string GeoLink = "https://geo.example/updateCountry.php";

    internal static void SetData()
    {
        global::UnityEngine.TextAsset file = global::UnityEngine.Resources.Load("configs/eq/data") as global::UnityEngine.TextAsset;
        string decryptText = AlneZo.PhoenixSecurity.Decrypt(file.text, PhoenixSecurityKeys.locationKey);
        // JsonUtility cannot parse a top-level JSON array, so the decrypted list is wrapped as the
        // Data field of an object matching RootCountryObject.
        decryptText = "{ \"Data\":" + decryptText + "}";
        rootCountry = global::UnityEngine.JsonUtility.FromJson<RootCountryObject>(decryptText);
        GetGeoDetail();
    }

    public static void GetGeoDetail()
    {
        // The lookup runs only while the as field is still null, but the table match further down
        // runs on every call.
        if (countryDetail.@as == null)
        {
            // A stored copy under the "country" key is used first; a fresh response is saved under
            // that key so later calls skip the request.
            var countryJson = DatabaseScript.GetDataWithoutKey("country", string.Empty);
            if (countryJson != string.Empty)
            {
                countryDetail = global::UnityEngine.JsonUtility.FromJson<GeoJson>(countryJson);
            }
            else if (global::UnityEngine.Application.internetReachability != global::UnityEngine.NetworkReachability.NotReachable)
            {
                countryJson = Singleton<HttpScript>.Instance.Get(GeoLink);
                countryDetail = global::UnityEngine.JsonUtility.FromJson<GeoJson>(countryJson);
                DatabaseScript.SetDataWithoutKey("country", countryJson, true);
            }
            else
            {
                countryDetail.continent = string.Empty;
                countryDetail.country = string.Empty;
            }
        }

        if (rootCountry.Data != null)
        {
            if (countryDetail.countryCode != null)
            {
                // Codes are compared after ToUpper, so a countryCode of "in" matches an iso_2 of
                // "IN"; when several rows match, the first one supplies continent and name_en.
                List<RootCountryObject.CountryData> getResult = rootCountry.Data.Where(a => a.iso_2.ToUpper() == countryDetail.countryCode.ToUpper()).ToList();
                if (getResult.Count > 0)
                {
                    countryDetail.continent = getResult.ToList().First().continent;
                    countryDetail.country = getResult.ToList().First().name_en;
                }
                else
                {
                    countryDetail.continent = string.Empty;
                    countryDetail.country = string.Empty;
                }
            }
            else
            {
                countryDetail.continent = string.Empty;
                countryDetail.country = string.Empty;
            }
        }
    }

    internal static string GetCountryNameByCountryCode(string countryCode)
    {
        string returnValue = string.Empty;
        // The same case-insensitive iso_2 match as GetGeoDetail; countryCode must be non-null, and
        // an unknown code returns an empty string.
        List<RootCountryObject.CountryData> getResult = rootCountry.Data.Where(a => a.iso_2.ToUpper() == countryCode.ToUpper()).ToList();
        if (getResult.Count > 0)
        {
            returnValue = getResult.ToList().First().name_en;
        }
        else
        {
            returnValue = string.Empty;
        }
        return returnValue;
    }
}

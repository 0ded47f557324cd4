/*
 * Starts the game through Play hosts, with stored server settings or offline, and checks what a
 * first run fetches and shows. The first test runs twice on one data folder: the first run
 * requests the main settings, cross-promotion and geo data and the home screen shows the coins and
 * video reward from them. The second run makes no requests yet still shows the saved reward. Other
 * tests check that the settings fetch's certificate callback rejects a self-signed certificate and
 * that an offline first run falls back to built-in defaults.
 */
using System;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Xunit;

public class StartupTests
{
    /// <summary>
    /// Gives 100 default coins and 50 video coins plus a geo answer; the state text shows these as
    /// coins: 100 and WatchMsg=+50c.
    /// </summary>
    static readonly string Settings = Play.Store("\"DefaultCoins\":\"100\",\"VideoCoins\":\"50\"", ",\"geo\":{\"as\":\"AS3215\",\"countryCode\":\"fr\"}");

    [Fact]
    public void FirstRunFetchesTheSettingsOnceADayAndTheHomeScreenShowsThem()
    {
        string data;
        using (var host = Play.Start(Settings))
        {
            data = host.DataFolder;
            string state = host.Run("state");
            Assert.Contains("coins: 100", state);
            Assert.Contains("WatchMsg=+50c", state);
            Assert.Contains("panel HomePanel", state);
            Assert.Contains("main", host.Server.Requests);
            Assert.Contains("crosspromo", host.Server.Requests);
            Assert.Equal("250", PhoenixIAPModel.iapList[2].TotalCoins);
            Assert.Contains("geo", host.Server.Requests);
            Assert.Equal(("France", "Europe"), (CountryModel.countryDetail.country, CountryModel.countryDetail.continent));
        }
        using (var again = Play.Start(Settings, dataFolder: data))
        {
            // Nothing is requested again, because the day's fetch is already stored in the shared
            // data folder.
            Assert.Empty(again.Server.Requests);
            Assert.Contains("WatchMsg=+50c", again.Run("state"));
        }
    }

    [Fact]
    public void TheSettingsFetchRefusesAServerWithASelfSignedCertificate()
    {
        using (Play.Start(offline: true))
        using (RSA key = RSA.Create(2048))
        {
            // Valid from a day before now to a day after, so date checks pass and only the
            // untrusted self-signed root can fail.
            var request = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            using (X509Certificate2 certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1)))
            using (var chain = new X509Chain())
            {
                // Revocation checking is off so the chain fails only on trust, not on an
                // unreachable revocation list.
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                Assert.False(chain.Build(certificate));
                // The callback gets the failing chain with chain errors reported and must return
                // false.
                Assert.False(HttpScript.Instance.MyRemoteCertificateValidationCallback(null, certificate, chain, SslPolicyErrors.RemoteCertificateChainErrors));
            }
        }
    }

    [Fact]
    public void AnOfflineFirstRunShowsTheBuiltInDefaults()
    {
        using (var host = Play.Start(offline: true))
        {
            string state = host.Run("state");
            Assert.Contains("state: MainMenu", state);
            // With no fetched settings the video reward falls back to 100 coins.
            Assert.Contains("WatchMsg=+100c", state);
            // The install-day stamp matches the rating check's own day stamp.
            Assert.False(PhoenixNativeSystem.Instance.IsRateUsAgain(false));
            // A first run stores the running app version under KCurrentVersion.
            Assert.Equal(UnityEngine.Application.version, DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KCurrentVersion));
        }
    }
}

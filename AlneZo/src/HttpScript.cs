/*
 * Downloads a URL's body as a string with a blocking HttpWebRequest. Before each request it
 * installs its own certificate check on ServicePointManager. That check rejects a name mismatch or
 * a missing certificate outright, and passes when there are no policy errors. For other errors it
 * rebuilds the chain with online revocation checks and fails if a rebuild fails.
 */
using UnityEngine;
using System.Net;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

public class HttpScript : Singleton<HttpScript>
{
    public bool MyRemoteCertificateValidationCallback(System.Object sender,
   X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        bool isOk = true;
        // If there are errors in the certificate chain,
        // look at each error to determine the cause.
        if (sslPolicyErrors != SslPolicyErrors.None)
        {
            // A name mismatch or a missing certificate returns false before the chain is looked
            // at.
            if ((sslPolicyErrors & (SslPolicyErrors.RemoteCertificateNameMismatch | SslPolicyErrors.RemoteCertificateNotAvailable)) != SslPolicyErrors.None)
            {
                return false;
            }
            // For each chain status other than RevocationStatusUnknown, the chain is rebuilt with
            // online revocation checking across the whole chain. A single failed build makes the
            // result false.
            for (int i = 0; i < chain.ChainStatus.Length; i++)
            {
                if (chain.ChainStatus[i].Status != X509ChainStatusFlags.RevocationStatusUnknown)
                {
                    chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                    chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                    // Allows one minute (0 h, 1 min, 0 s) to fetch revocation data.
                    chain.ChainPolicy.UrlRetrievalTimeout = new System.TimeSpan(0, 1, 0);
                    chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
                    bool chainIsValid = chain.Build((X509Certificate2)certificate);
                    if (!chainIsValid)
                    {
                        isOk = false;
                    }
                }
            }
        }
        return isOk;
    }

    public string Get(string url)
    {
        // ServicePointManager is static, so this callback also applies to every other request in
        // the process.
        ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(MyRemoteCertificateValidationCallback);
        // Create runs outside the try, so a malformed URL throws to the caller. For a non-HTTP
        // scheme, `as` yields null, and the resulting failure in GetResponse is caught and returns
        // null.
        HttpWebRequest req = WebRequest.Create(url) as HttpWebRequest;

        string result = null;
        try
        {
            using (HttpWebResponse resp = req.GetResponse() as HttpWebResponse)
            {
                StreamReader reader = new StreamReader(resp.GetResponseStream());
                result = reader.ReadToEnd();
            }
        }
        catch { }

        // Null whenever the request or the read threw.
        return result;
    }
}

/*
 * Downloads one cross-promo icon in a coroutine and marks its list entry IsDownloaded when done;
 * PhoenixCrossPromo polls that flag to know when to show the panel. Android links are decoded as
 * WebP and others are loaded as ordinary images; nothing starts while offline.
 */
using System.Collections;
using AlneZo;
using UnityEngine;
using WebP;

public class PhoenixCrossPromoDownloader : Singleton<PhoenixCrossPromoDownloader>
{
    public void DownLoadImage(PhoenixCrossPromoModel.CrossPromoGamesList items, string link, RuntimePlatform plt)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        if (plt == RuntimePlatform.Android)
        {
            base.StartCoroutine(StartWebPDownload(items, link));
            return;
        }
        base.StartCoroutine(StartNormalImageDownload(items, link));
    }

    /// <summary>
    /// IsDownloaded is set even when WebP decoding fails, which leaves Icon unchanged, so anyone
    /// waiting on the flag stops polling.
    /// </summary>
    private IEnumerator StartWebPDownload(PhoenixCrossPromoModel.CrossPromoGamesList items, string link)
    {
        using (WWW www = new WWW(link))
        {
            yield return www;
            Error error;
            Texture2D texture2D = WebP.Texture2DExt.CreateTexture2DFromWebP(www.bytes, true, true, out error, null);
            if (error == Error.Success)
            {
                items.Icon = texture2D;
            }
            items.IsDownloaded = true;
            yield break;
        }
    }

    private IEnumerator StartNormalImageDownload(PhoenixCrossPromoModel.CrossPromoGamesList items, string link)
    {
        // A 4x4 placeholder texture that LoadImageIntoTexture replaces and resizes with the
        // downloaded image; the entry is marked downloaded whatever the result.
        items.Icon = new Texture2D(4, 4, TextureFormat.DXT1, false);
        using (WWW www = new WWW(link))
        {
            yield return www;
            www.LoadImageIntoTexture(items.Icon);
        }
        items.IsDownloaded = true;
        yield break;
    }
}

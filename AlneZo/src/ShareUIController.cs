/*
 * Keeps a texture in ImgTex that is set from elsewhere. Share passes it, with PhoenixCapture's
 * file name and the game's share message, to MobileNativeShare. Nothing happens while ImgTex is
 * null, and both platform branches make the same call.
 */
using UnityEngine;


public class ShareUIController : MonoBehaviour {

    public static ShareUIController Instance;

    void Awake()
    {
        Instance = this;
    }

    public Texture2D ImgTex
    {
        get;
        set;
    }
    public void Share()
    {
        SharePNG();
    }

    private void SharePNG()
    {
        if (ImgTex == null)
        {
            return;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            AlneZo.MobileNativeShare.ShareTexture2D(ImgTex, AlneZo.PhoenixCapture.pngFilename,
                PhoenixGameInfoModel.ShareMessage, string.Empty);
        }
        else
        {
            AlneZo.MobileNativeShare.ShareTexture2D(ImgTex, AlneZo.PhoenixCapture.pngFilename,
                PhoenixGameInfoModel.ShareMessage, string.Empty);
        }
    }
}

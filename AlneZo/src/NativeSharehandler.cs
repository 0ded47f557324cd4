/*
 * Renders the main camera into an offscreen texture, keeps the pixels in CapturedScreenshot and
 * saves them as a PNG under Application.persistentDataPath, then hands that same texture to
 * MobileNativeShare along with the share message. CaptureScreenShot only starts a coroutine, so
 * Share uses whatever the last finished capture left, and CapturedScreenshot is null until the
 * first capture finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityEngine.SceneManagement;
using AlneZo;

public class NativeSharehandler : Singleton<NativeSharehandler>
{
    static string 喜喚喘喙喚喥喤喗喔喣單喩喫 { get { return StringTable.DecodeCached("⇔⇠⇣⇛⇱⇧⇘⇭⇣⇝⇯⇣", 1011); } }
    static string 喜喕喐喪喐喦喓 { get { return StringTable.DecodeCached("↡⇤⇣⇝", 1012); } }

    /// <summary>
    /// ScreenshotName is both the stem of the saved file name and the name passed to the share
    /// call.
    /// </summary>
    string ScreenshotName = 喜喚喘喙喚喥喤喗喔喣單喩喫;
    public Texture2D CapturedScreenshot { get; private set; }

    /// <summary>
    /// Captures the screen Shot
    /// </summary>
    public void CaptureScreenShot()
    {
        StartCoroutine(CRCaptureScreenshot());
    }
    IEnumerator CRCaptureScreenshot()
    {
        yield return new WaitForEndOfFrame();

        RenderTexture tempRT = RenderTexture.GetTemporary(Screen.width, Screen.height);
        Camera.main.targetTexture = tempRT;        //Render
        Camera.main.Render();
        yield return null; //Return after rendering
        Camera.main.targetTexture = null;
        yield return null;
        // ReadPixels reads from RenderTexture.active, so tempRT must be active here, and it is set
        // back to null before the temporary texture is released.
        RenderTexture.active = tempRT;
        // The texture is reused while the screen keeps its size, and made anew when it changes.
        if (CapturedScreenshot == null || CapturedScreenshot.width != tempRT.width || CapturedScreenshot.height != tempRT.height)
            CapturedScreenshot = new Texture2D(tempRT.width, tempRT.height, TextureFormat.RGB24, false);
        CapturedScreenshot.ReadPixels(new Rect(0, 0, tempRT.width, tempRT.height), 0, 0);
        CapturedScreenshot.Apply();
        RenderTexture.active = null;
        RenderTexture.ReleaseTemporary(tempRT);
        byte[] bytes = CapturedScreenshot.EncodeToPNG();
        string filename = Path.Combine(Application.persistentDataPath, ScreenshotName + 喜喕喐喪喐喦喓);
        System.IO.File.WriteAllBytes(filename, bytes);
    }

    /// <summary>
    /// Shares the Screen Shot File
    /// </summary>
	public void Share()
    {
        MobileNativeShare.ShareTexture2D(CapturedScreenshot, ScreenshotName, PhoenixGameInfoModel.ShareMessage, string.Empty);
    }

}

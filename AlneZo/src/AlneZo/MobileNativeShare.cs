using System.IO;
using UnityEngine;

namespace AlneZo
{
    /// <summary>
    /// Shares text, or an image written to a PNG file, through the device's share sheet.
    /// </summary>
    public static class MobileNativeShare
    {
        public static void ShareText(string text, string subject)
        {
            AndroidNativeShare.ShareTextOrURL(text, subject);
        }

        public static void ShareTexture2D(Texture2D texture, string fileName, string message, string subject)
        {
            string path = Path.Combine(Application.persistentDataPath, fileName + StringTable.喫);
            File.WriteAllBytes(path, texture.EncodeToPNG());
            AndroidNativeShare.ShareImage(path, message, subject);
        }
    }
}

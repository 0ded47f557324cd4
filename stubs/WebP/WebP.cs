// Stand-in for the WebP plug-in (WebP.Texture2DExt): decoding is handed to SkiaSharp.
using UnityEngine;

namespace WebP
{
    public enum Error { Success, InvalidHeader, DecodingError }

    public delegate void ScalingFunction(ref int width, ref int height);

    public static class Texture2DExt
    {
        /// <summary>
        /// The mipmap, linear and scaling arguments are ignored here.
        /// </summary>
        public static Texture2D CreateTexture2DFromWebP(byte[] lData, bool lMipmaps, bool lLinear, out Error lError, ScalingFunction scalingFunction = null)
        {
            var texture = new Texture2D(4, 4);
            lError = texture.LoadImage(lData) ? Error.Success : Error.DecodingError;
            return lError == Error.Success ? texture : null;
        }
    }
}

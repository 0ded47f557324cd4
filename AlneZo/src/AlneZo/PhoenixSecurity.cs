/*
 * Encrypts and decrypts strings with Rijndael in ECB mode with PKCS7 padding, using the UTF-8
 * bytes of the password directly as the key. Encrypt returns Base64 text, and Decrypt reverses
 * both steps.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace AlneZo
{
    public class PhoenixSecurity 
    {
        /// <summary>
        /// To encrypt the data using the string key
        /// </summary>
        /// <param name="toEncrypt"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string Encrypt(string toEncrypt, string password)
        {
            // The key is the raw UTF-8 password, so its byte length must be one Rijndael accepts
            // (16, 24 or 32). For example, a 16-character ASCII password gives a 128-bit key,
            // while other lengths throw when Key is assigned.
            byte[] key = UTF8Encoding.UTF8.GetBytes(password);
            byte[] data = UTF8Encoding.UTF8.GetBytes(toEncrypt);
            var rijdael = new RijndaelManaged();
            rijdael.Key = key;
            rijdael.Mode = CipherMode.ECB;
            rijdael.Padding = PaddingMode.PKCS7;

            ICryptoTransform enc = rijdael.CreateEncryptor();
            // PKCS7 pads to the 16-byte block, so 5 input bytes become 16 output bytes and 16
            // become 32, which Base64 renders as 24 and 44 characters.
            byte[] result = enc.TransformFinalBlock(data, 0, data.Length);
            return Convert.ToBase64String(result, 0, result.Length);
        }

        /// <summary>
        /// To decrypt the data using the string key
        /// </summary>
        /// <param name="toDecrypt"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string Decrypt(string toDecrypt, string password)
        {
            byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);
            var rijdael = new RijndaelManaged();
            byte[] key = UTF8Encoding.UTF8.GetBytes(password);
            rijdael.Key = key;
            rijdael.Mode = CipherMode.ECB;
            rijdael.Padding = PaddingMode.PKCS7;

            ICryptoTransform dec = rijdael.CreateDecryptor();
            // The same password is needed here; invalid Base64 throws earlier, and a wrong key
            // usually fails the padding check and throws.
            byte[] resultArray = dec.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return UTF8Encoding.UTF8.GetString(resultArray);
        }
    }
}

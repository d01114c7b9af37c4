/*
 * Encrypts and decrypts strings with the Rijndael cipher and carries the ciphertext as Base64.
 * R_Encrypt turns a string into UTF-16 bytes, encrypts them with the class's own key and IV, and
 * Base64-encodes the result. The matching R_Decrypt runs the same path backwards. The
 * four-argument R_Decrypt takes the key, IV and text encoding from the caller. Each method catches
 * every exception and returns an empty string instead, so a caller cannot tell a failure from an
 * empty plaintext.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace ZallaRel
{
    public class Cryptography
    {
        /// <summary>
        /// A 32-byte key, which makes Rijndael use a 256-bit key. Both methods without key
        /// parameters use it.
        /// </summary>
        private static byte[] key =
        {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 
        };

        /// <summary>
        /// A 16-byte IV, which matches Rijndael's default 128-bit block size. An IV of another
        /// length would make CreateEncryptor or CreateDecryptor throw, and the method would then
        /// return "".
        /// </summary>
        private static byte[] iv =
        {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 
        };
        
        public static string R_Encrypt(string input)
        {
            try
            {
                Rijndael algorithm = Rijndael.Create();
                ICryptoTransform transform = algorithm.CreateEncryptor(key, iv);
                // With the default CBC mode and PKCS7 padding, a 5-character string gives 10
                // UTF-16 bytes, which pad to one 16-byte block and produce 24 Base64 characters.
                byte[] inputArray = Encoding.Unicode.GetBytes(input);
                byte[] resultArray = transform.TransformFinalBlock(inputArray, 0, inputArray.Length);
                return Convert.ToBase64String(resultArray);
            }
            catch (Exception)
            {
            }
            return "";
        }

        public static string R_Decrypt(string input)
        {
            try
            {
                Rijndael algorithm = Rijndael.Create();
                ICryptoTransform transform = algorithm.CreateDecryptor(key, iv);
                // Input that is not valid Base64 throws a FormatException here. The catch turns it
                // into an empty result.
                byte[] inputArray = Convert.FromBase64String(input);
                byte[] resultArray = transform.TransformFinalBlock(inputArray, 0, inputArray.Length);
                return Encoding.Unicode.GetString(resultArray);
            }
            catch (Exception)
            {
            }
            return "";
        }

        public static string R_Decrypt(string input, byte[] localKey, byte[] localIV, Encoding enc)
        {
            try
            {
                Rijndael algorithm = Rijndael.Create();
                ICryptoTransform transform = algorithm.CreateDecryptor(localKey, localIV);
                byte[] inputArray = Convert.FromBase64String(input);
                byte[] resultArray = transform.TransformFinalBlock(inputArray, 0, inputArray.Length);
                // This is a reference comparison with Encoding.Unicode. Any other Encoding,
                // including UTF8, falls back to ASCII decoding.
                if (enc == Encoding.Unicode)
                {
                    return Encoding.Unicode.GetString(resultArray);
                }
                else
                {
                    return Encoding.ASCII.GetString(resultArray);
                }
            }
            catch (System.Exception)
            {
            }
            return "";
        }
    }
}

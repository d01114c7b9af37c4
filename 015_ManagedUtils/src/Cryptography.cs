using System;


using System.Linq;

using System.Text;

using System.Security.Cryptography;

using System.Data.SQLite;

using System.IO;


using LoggerCLIWrapper;

using ManagedUtils;



namespace ManagedUtils
{
    /// <summary>
    /// Class the provides cryptography utilities
    /// </summary>
    public class Cryptography
    {
        static byte[] key =
        {
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,

                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,

                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,

                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
         };



        static byte[] iv =
        {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,

            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00

        };


        /// <summary>
        /// Rijndael Encryption.
        /// </summary>
        public static string R_Encrypt(String input)
        {
            try
            {
                // Create a new instance of the Rjndael
                // class.  This generates a new key and initialization 
                // vector (IV).
                RijndaelManaged RMCrypto = (RijndaelManaged)(Rijndael.Create());

                ICryptoTransform encryptor = RMCrypto.CreateEncryptor(key, iv);

                // Convert the plain string to a byte array.  
                byte[] input_bytes = System.Text.Encoding.Unicode.GetBytes(input);


                // Encrypt the input.
                byte[] transformedBytes = encryptor.TransformFinalBlock(input_bytes, 0, input_bytes.Length);

                return Convert.ToBase64String(transformedBytes);
            }
            catch (Exception ex)
            {
                Logger.Warn("Cryptography", "R_Encrypt exception: " + ex.Message);
            }

            return "";
        }
       
        /// <summary>
        /// RIjndel Decryption of the hashed string
        /// </summary>
        public static string R_Decrypt(String input)
        {
            try
            {
                // Create a new instance of the Rjndael
                // class.  This generates a new key and initialization 
                // vector (IV).
                RijndaelManaged RMCrypto = (RijndaelManaged)(Rijndael.Create());

                ICryptoTransform decryptor = RMCrypto.CreateDecryptor(key, iv);

                // Convert the plain string from base64 to a byte array.  
                byte[] input_bytes = System.Convert.FromBase64String(input);

                byte[] transformedBytes = decryptor.TransformFinalBlock(input_bytes, 0, input_bytes.Length);

                return System.Text.Encoding.Unicode.GetString(transformedBytes);
            }

            catch (Exception ex)
            {
                Logger.Warn("Cryptography", "R_Decrypt exception: " + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Rijndel Decryption
        /// </summary>
        public static string R_Decrypt(String input, byte[] localKey, byte[] localIV, System.Text.Encoding enc)
        {
            try
            {
                // Create a new instance of the Rjndael
                // class.  This generates a new key and initialization 
                // vector (IV).
                RijndaelManaged RMCrypto = (RijndaelManaged)(Rijndael.Create());

                ICryptoTransform decryptor = RMCrypto.CreateDecryptor(localKey, localIV);

                // Convert the plain string from base64 to a byte array.  
                byte[] input_bytes = System.Convert.FromBase64String(input);

                byte[] transformedBytes = decryptor.TransformFinalBlock(input_bytes, 0, input_bytes.Length);

                if (enc == System.Text.Encoding.Unicode)
                {
                    return System.Text.Encoding.Unicode.GetString(transformedBytes);
                }
                else
                {
                    return System.Text.Encoding.ASCII.GetString(transformedBytes);
                }
            }

            catch (Exception ex)
            {
                Logger.Warn("Cryptography", "R_Decrypt exception: " + ex.Message);
            }
            return "";
        }
    }
}

using SOLNONEX.Office.Shared.ApplicationLog;
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace SOLNONEX.Office.IR4E.Utils.Conversion
{
    class SecurityClass
    {
        static private string m_EncryptionKey = "<encryption-key>"; // never change it!

        /// <summary>
        /// Encrypts a string.
        /// </summary>
        /// <param name="originalString">The string that should be encrypted.</param>
        /// <returns>The encrypted string in bas64 format.</returns>
        static public string EncryptString(string originalString)
        {
            if (string.IsNullOrEmpty(originalString))
            {
                return ("");
            }

            byte[] buffer = null;

            //// Declare the Hashing object
            System.Text.UTF8Encoding utf8Encoder = new System.Text.UTF8Encoding();
            MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();

            //// HashProvider provides an interface for creating HashAlgorithm objects. 
            //// Compute the hash value from the passed string.
            byte[] keyArray = md5Hasher.ComputeHash(utf8Encoder.GetBytes(m_EncryptionKey));

            //// Compute the hash value from the source
            //// And set the secret key and the cipher mode and padding mode
            TripleDESCryptoServiceProvider tripleDESCryptoServiceProvider = new TripleDESCryptoServiceProvider()
            {
                Key = keyArray,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            byte[] byteLine = utf8Encoder.GetBytes(originalString);
            try
            {
                //// transform the specified region of bytes array to resultArray
                buffer = tripleDESCryptoServiceProvider.CreateEncryptor().TransformFinalBlock(byteLine, 0, byteLine.Length);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
            finally
            {
                //// Release resources held by TripleDes Encryptor
                tripleDESCryptoServiceProvider.Clear();
                md5Hasher.Clear();
            }

            //// Return the encrypted string
            return Convert.ToBase64String(buffer);
        }

        /// <summary>
        /// Decrypts a string.
        /// </summary>
        /// <param name="encryptedString">The string in base64 format that should be decrypted.</param>
        /// <returns>The decrypted string.</returns>
        static public string DecryptString(string encryptedString)
        {
            if (string.IsNullOrEmpty(encryptedString))
            {
                return ("");
            }

            byte[] buffer = null;

            //// Declare the Hashing object
            System.Text.UTF8Encoding utf8Encoder = new System.Text.UTF8Encoding();
            MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();

            //// HashProvider provides an interface for creating HashAlgorithm objects. 
            //// Compute the hash value from the passed string.
            byte[] keyArray = md5Hasher.ComputeHash(utf8Encoder.GetBytes(m_EncryptionKey));

            //// Compute the hash value from the source
            //// And set the secret key and the cipher mode and padding mode
            TripleDESCryptoServiceProvider tripleDESCryptoServiceProvider = new TripleDESCryptoServiceProvider()
            {
                Key = keyArray,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            byte[] byteLine = Convert.FromBase64String(encryptedString);
            try
            {
                //// transform the specified region of bytes array to resultArray
                buffer = tripleDESCryptoServiceProvider.CreateDecryptor().TransformFinalBlock(byteLine, 0, byteLine.Length);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
            finally
            {
                //// Release resources held by TripleDes Encryptor
                tripleDESCryptoServiceProvider.Clear();
                md5Hasher.Clear();
            }

            //// Return the decrypted string
            if (buffer == null)
            {
                return ("");
            }
            return utf8Encoder.GetString(buffer);
        }
    }
}

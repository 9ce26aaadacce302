using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace RALVORIA.Security
{
    /// <summary>
    /// DES helpers that require an 8-character key and an 8-character IV, plus a license key
    /// generator.
    /// </summary>
    public class Crypto
    {
        /// <summary>
        /// Encrypts a string using DES
        /// </summary>
        /// <param name="toEncrypt">String to encypt</param>
        /// <param name="key">8 Character Encryption Key</param>
        /// <param name="salt">8 Character Encryption IV</param>
        /// <returns>Encrypted String suitable for URL posts</returns>
        /// <remarks>
        /// The salt value is used to obfuscate the general process.
        /// </remarks>
        public string Encrypt(string toEncrypt, string key, string salt)
        {
            bool hasValidLengths = false;
            if (key.Length == 8 && salt.Length == 8)
                hasValidLengths = true;

            if (!hasValidLengths)
                throw new ArgumentException("Key/Salt length must match at either 8 or 16 chars");

            //Declarations
            byte[] toEncryptBytes = System.Text.Encoding.UTF8.GetBytes(toEncrypt);
            byte[] keyBytes = System.Text.Encoding.ASCII.GetBytes(key);
            byte[] saltBytes = System.Text.Encoding.ASCII.GetBytes(salt);

            MemoryStream ms = new MemoryStream(1024);
            //Create DES CryptoService provider
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();

            CryptoStream encStream = new CryptoStream(ms, cryptoProvider.CreateEncryptor(keyBytes, saltBytes), CryptoStreamMode.Write);
            encStream.Write(toEncryptBytes, 0, toEncryptBytes.Length);
            encStream.FlushFinalBlock();


            //Now convert this to a string statay
            byte[] CypherTextBytes = new byte[(int)ms.Position];
            ms.Position = 0;
            ms.Read(CypherTextBytes, 0, CypherTextBytes.Length);
            // Closed only after the bytes are copied out, since closing also closes the memory
            // stream.
            encStream.Close();

            return Convert.ToBase64String(CypherTextBytes);
        }

        /// <summary>
        /// Decrypts string based on a DES Key and Salt.
        /// </summary>
        /// <param name="toDecrypt">String to Decypt. Assumes string is Base64 encoded as is the default for the Encrypt() method.</param>
        /// <param name="key">8 Character Encryption Key</param>
        /// <param name="salt">8 Character Encryption IV</param>
        /// <returns>Decrypted String</returns>
        /// <remarks>
        /// The salt value is used to obfuscate the general process.
        /// </remarks>
        public string Decrypt(string toDecrypt, string key, string salt)
        {
            bool hasValidLengths = false;
            if (key.Length == 8 && salt.Length == 8)
                hasValidLengths = true;

            if (!hasValidLengths)
                throw new ArgumentException("Key/Salt length must match at either 8 or 16 chars");

            byte[] toDecryptBytes = Convert.FromBase64String(toDecrypt);

            byte[] keyBytes = System.Text.Encoding.ASCII.GetBytes(key);
            byte[] saltBytes = System.Text.Encoding.ASCII.GetBytes(salt);

            MemoryStream ms = new MemoryStream(toDecryptBytes.Length);
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();

            CryptoStream cryptoStream = new CryptoStream(ms, cryptoProvider.CreateDecryptor(keyBytes, saltBytes), CryptoStreamMode.Read);
            ms.Write(toDecryptBytes, 0, toDecryptBytes.Length);
            // The stream is rewound so the read-mode CryptoStream pulls the cipher from the start.
            ms.Position = 0;

            // StreamReader decodes as UTF-8 by default, matching Encrypt.
            string strResult = new StreamReader(cryptoStream).ReadToEnd();
            cryptoStream.Close();

            return strResult;
        }

        /// <summary>
        /// Creates a license key in the format of 0dP-mZNiZG-wRR61y-RK36DQ
        /// </summary>
        /// <returns></returns>
        public static string CreateLicenseKey()
        {
            var seed=Convert.ToBase64String(Guid.NewGuid().ToByteArray()).Replace("=", "");
            return String.Format("{0}-{1}-{2}-{3}", seed.Substring(0, 3), seed.Substring(3, 6), seed.Substring(9, 6), seed.Substring(15,6));
        }
    }

    
}

/*
 * Encrypts and decrypts strings with AES, using the UTF-8 bytes of keyString directly as the key
 * and Base64 for the ciphertext. Both methods build the IV the same way from the array named key,
 * which is what lets DecryptString reverse EncryptString.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Aes = System.Security.Cryptography.Aes;
using System.Text;

namespace mibetix.shared.Helpers
{
    public class StringEncrypt
    {
        public static string EncryptString(string plainText, string keyString)
        {
            string AESEncryptionKey = keyString;
            byte[] key = new byte[16];

            byte[] encrypted;

            using (Aes aesAlg = Aes.Create())
            {

                // AES accepts only 16-, 24- or 32-byte keys, so keyString must encode to one of
                // those lengths in UTF-8 or setting Key throws; a 16-character ASCII key gives
                // AES-128.
                aesAlg.Key = ASCIIEncoding.UTF8.GetBytes(AESEncryptionKey);
                aesAlg.IV = key;

                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                    {
                        swEncrypt.Write(plainText);
                    }
                    // ToArray runs after the writer and the CryptoStream are disposed, because
                    // disposing them flushes the text and writes the final padded block; reading
                    // any earlier would return incomplete ciphertext.
                    encrypted = msEncrypt.ToArray();
                }
            }

            return Convert.ToBase64String(encrypted);
        }
        public static string DecryptString(string cipherText, string keyString)
        {
            string AESEncryptionKey = keyString;
            byte[] key = new byte[16];
            byte[] encrypted = Convert.FromBase64String(cipherText);


            using (Aes aesAlg = Aes.Create())
            {

                aesAlg.Key = ASCIIEncoding.UTF8.GetBytes(AESEncryptionKey);
                aesAlg.IV = key;


                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream msDecrypt = new MemoryStream(encrypted))
                using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                    return srDecrypt.ReadToEnd();
            }
        }
    }
}

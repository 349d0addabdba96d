/*
 * Hashes a password with SHA-512 after prepending a fixed salt string, and returns the 64-byte
 * digest as uppercase hex pairs joined by hyphens, 191 characters long.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace mibetix.shared.Helpers
{
    public class SHA512Cryptography
    {
        public static async Task<string> SHA512Hex(string password)
        {
            string salt = "SALT_PLACEHOLDER";
            byte[] convertedToBytes = Encoding.ASCII.GetBytes(salt + password);
            using (var alg = SHA512.Create()) // Using to manage the resource so we don't have to worry about freeing it afterwards
            {

                alg.ComputeHash(convertedToBytes);
                return await Task.FromResult(BitConverter.ToString(alg.Hash));
            }
        }
    }
}

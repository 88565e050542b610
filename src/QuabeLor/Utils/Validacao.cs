/*
 * Makes random salts and salted SHA-256 digests as lowercase hex text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace QuabeLor.Utils
{
    public static class Validacao
    {
        public static string GenerateSalt()
        {
            // Sixteen random bytes always encode to 24 Base64 characters, with two padding
            // characters at the end.
            byte[] bytes = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(bytes);
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Hex SHA-256 of the salt followed by the text; always 64 characters.
        /// </summary>
        public static string CalculateSha256(string texto, string salt)
        {
            using (SHA256 sha = SHA256.Create())
            {
                // A null salt or text counts as empty, and the salt comes first, so the same text
                // with a different salt gives a different digest.
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes((salt ?? "") + (texto ?? "")));
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash) sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}

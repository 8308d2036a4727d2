using System;
using System.Security.Cryptography;
using System.Text;

namespace ZALNERO.Common.CommonTools.EncryptionTools
{
    /// <summary>
    /// One-way encryption of texts (such as passwords) with a hash algorithm.
    /// </summary>
    public static class HashAlgorithmExtensions
    {
        /// <summary>
        /// The hash of the text's UTF-8 bytes, written in Base64.
        /// </summary>
        public static string Encrypt(this HashAlgorithm algorithm, string text)
        {
            return Convert.ToBase64String(algorithm.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)));
        }
    }
}

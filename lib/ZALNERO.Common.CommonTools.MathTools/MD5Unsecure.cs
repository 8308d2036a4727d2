using System.Security.Cryptography;
using System.Text;

namespace ZALNERO.Common.CommonTools.MathTools
{
    /// <summary>
    /// The MD5 fingerprint of some bytes, to tell changed data from unchanged data (not for security).
    /// </summary>
    public class MD5Unsecure
    {
        /// <summary>
        /// The bytes to fingerprint.
        /// </summary>
        public byte[] ValueAsByte { get; set; }

        /// <summary>
        /// The MD5 hash of the bytes as 32 lower-case hexadecimal digits.
        /// </summary>
        public string FingerPrint
        {
            get
            {
                using (MD5 md5 = MD5.Create())
                {
                    byte[] hash = md5.ComputeHash(ValueAsByte ?? new byte[0]);
                    var text = new StringBuilder(hash.Length * 2);
                    foreach (byte b in hash)
                    {
                        text.Append(b.ToString("x2"));
                    }

                    return text.ToString();
                }
            }
        }
    }
}

/*
 * Hashes the text with the framework's MD5 and writes the 16-byte digest out as hex; the MD5
 * instance is disposed after each call.
 */
using System.Security.Cryptography;
using System.Text;

namespace Encrypt.Algorithm
{
    /// <summary>
    /// MD5 of a UTF-8 string as 32 lower-case hex digits.
    /// </summary>
    public class MyMD5
    {
        public static string MDString(string source)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(source));
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    // x2 always gives two digits, keeping leading zeros: a byte of 10 becomes 0a.
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}

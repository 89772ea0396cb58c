/*
 * Computes MD5 digests, either as a lowercase hex string of the UTF-8 text, the form Client sends
 * as a password, or as raw bytes.
 */
using System;
using System.Text;

namespace X3ActivationLibrary
{
    public class Tools
    {
        public static string md5(string input)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider x = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] bs = System.Text.Encoding.UTF8.GetBytes(input);
            bs = x.ComputeHash(bs);
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            foreach (byte b in bs)
            {
                // x2 already yields two lowercase hex digits per byte, so a 16-byte digest gives a
                // 32-character string.
                s.Append(b.ToString("x2").ToLower());
            }
            string password = s.ToString();
            return password;
        }

        public static byte[] md5(byte[] input)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider x = new System.Security.Cryptography.MD5CryptoServiceProvider();
            
            return x.ComputeHash(input);

        }
    }
}

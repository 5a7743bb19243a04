using System;
using System.Security.Cryptography;
using System.Text;

namespace Zenrotix.Tools
{
    public enum HashTypes { MD5, SHA512 }

    /// <summary>
    /// Hashes given as lower-case hexadecimal strings.
    /// </summary>
    public static class Hash
    {
        public static string Generer(string text, HashTypes type)
        {
            return Generer(Encoding.UTF8.GetBytes(text), type);
        }

        public static string GenererMD5(byte[] data)
        {
            return Generer(data, HashTypes.MD5);
        }

        private static string Generer(byte[] data, HashTypes type)
        {
            using (HashAlgorithm algo = (type == HashTypes.MD5) ? (HashAlgorithm)MD5.Create() : SHA512.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in algo.ComputeHash(data))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}

// Stand-in for the outside SoftwareLock licensing library, which cannot be had here.
// It holds only the members LogIt's Registration uses. It makes no key and accepts none:
// Register refuses every key, isRegistered is always false and SerialKey is empty.
using System;
using System.Text;

namespace SoftwareLock
{
    public class SoftwareLock
    {
        public enum HashAlgorithms { MD5 }

        public string AppName { get; set; }
        public string Password { get; set; }
        public HashAlgorithms HashAlgorithm { get; set; }
        public int ReferenceLength { get; set; }
        public string RegistryBaseKey { get; set; }
        public string RegistrySubKey { get; set; }

        public bool isRegistered
        {
            get { return false; }
        }

        public string SerialKey
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// This machine's name and the application name hashed with the configured algorithm,
        /// as hex cut to ReferenceLength characters.
        /// </summary>
        public string Reference
        {
            get
            {
                using (System.Security.Cryptography.HashAlgorithm hash = System.Security.Cryptography.HashAlgorithm.Create(HashAlgorithm.ToString()))
                {
                    byte[] digest = hash.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + AppName));
                    string hex = BitConverter.ToString(digest).Replace("-", "");
                    return hex.Substring(0, Math.Min(ReferenceLength, hex.Length));
                }
            }
        }

        public bool Register(string serialKey)
        {
            return false;
        }
    }
}

using System;
using System.Security.Cryptography;
using System.Text;

namespace External
{
    // Encrypts the text of a cell for functions' XML save and load with the framework's data
    // protection for the current user, so no key is written in the code.
    public static class Cryptography
    {
        public static string Encrypt(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(ProtectedData.Protect(data, null, DataProtectionScope.CurrentUser));
        }

        public static string Decrypt(string text)
        {
            byte[] data = Convert.FromBase64String(text);
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser));
        }
    }
}

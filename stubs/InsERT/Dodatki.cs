// Stand-in for the host ERP's password helper InsERT.Dodatki, which ships only with the host program.
// Szyfruj encodes a password one way (SHA-256 of its UTF-8 bytes, as upper-case hex); SzyfrySaRowne
// compares two encoded passwords. stubs/sqlserver/dane_gt.sql stores the users' passwords so encoded.
using System;
using System.Security.Cryptography;
using System.Text;

namespace InsERT
{
    public class Dodatki
    {
        public string Szyfruj(string haslo)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] skrot = sha.ComputeHash(Encoding.UTF8.GetBytes(haslo ?? ""));
                return BitConverter.ToString(skrot).Replace("-", "");
            }
        }

        public bool SzyfrySaRowne(string szyfr1, string szyfr2)
        {
            return string.Equals(szyfr1, szyfr2, StringComparison.Ordinal);
        }
    }
}

using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Telerik.WinControls;
using System.Security.Cryptography;

namespace SolveBex
{
    public class Pomocne
    {
        public Pomocne()
        {

        }

        /// <summary>
        /// Metoda służaca do wyszukania nazwy firmy na tabeli aobiektowej [adr__Ewid] -> [adr_NazwaPelna]
        /// </summary>
        /// <param name="sConString"></param>
        /// <returns></returns>
        public static string DajNazwe(string sConString)
        {
            string strResult = string.Empty;

            string query = @"SELECT adr_NazwaPelna AS [Nazwa] FROM dbo.[adr__Ewid] WHERE adr_TypAdresu=8";
            using (SqlConnection connection = new SqlConnection(sConString))
            {
                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    try
                    {                       
                        connection.Open();
                        using (SqlDataReader reader = command.ExecuteReader())
                        {                            
                            // Every row with adr_TypAdresu=8 overwrites the last, so only the
                            // final row read is kept. If there are no rows, the empty string is
                            // returned.
                            while (reader.Read())
                            {
                                strResult = reader["Nazwa"].ToString();
                            }
                        }                    
                        
                    }
                    catch (SqlException)
                    {
                        // Every SqlException, whether from Open or from the query, shows the same
                        // box and returns the empty string. Other exception types are not caught.
                        Telerik.WinControls.RadMessageBox.Show("Błąd logowania - !", "DajNazwe()", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                }
            }
            return strResult;
        }

        public static string DajNIP(string sConString)
        {
            string strResult = string.Empty;
            // Hyphens are removed on the server, so "123-456-78-90" comes back as "1234567890".
            string query = @"SELECT REPLACE(adr_NIP,'-','') AS NIP FROM dbo.[adr__Ewid] WHERE adr_TypAdresu=8";
            try
            {
                using (SqlConnection connection = new SqlConnection(sConString))
                {
                    connection.Open();

                    using (SqlCommand command = new SqlCommand(query, connection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                strResult = reader["NIP"].ToString();
                            }
                        }
                    }
                }
            }
            catch (SqlException)
            {
                Telerik.WinControls.RadMessageBox.Show("Błąd logowania - !", "DajNIP()", MessageBoxButtons.OK, RadMessageIcon.Error);
            }
            return strResult;
        }

        /// <summary>
        /// Metoda służąca do podawania nazwy miesiąca przez wprowadzenie liczby całkowitej
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static string NazwaMiesiaca(int i)
        {
            // Values outside 1..12, including 0 and negatives, return the fallback text rather
            // than throwing.
            switch (i)
            {
                case 1: return "Styczeń";
                case 2: return "Luty";
                case 3: return "Marzec";
                case 4: return "Kwiecień";
                case 5: return "Maj";
                case 6: return "Czerwiec";
                case 7: return "Lipiec";
                case 8: return "Sierpień";
                case 9: return "Wrzesień";
                case 10: return "Październik";
                case 11: return "Listopad";
                case 12: return "Grudzień";
                default: return "Brak takiego miesiąca";
            }
        }

        /// <summary>
        /// Metoda służaca to szyfrowania stringow / wersja 1.0
        /// </summary>
        /// <param name="tekst"></param>
        /// <returns></returns>
        public static String Szyfruj(string tekst)
        {
            try
            {
                // podane dane nie mogą być długie (32 char dla Key oraz 16 char dla IV)
                byte[] keyArray = Encoding.ASCII.GetBytes("KEY1_PLACEHOLDER_0123456789ABCDE");
                // ASCII gives one byte per character. This key and IV pair must match Deszyfruj
                // exactly. Changing either makes text already encrypted decrypt to the empty
                // string.
                byte[] inicializacja = Encoding.ASCII.GetBytes("IV1_PLACEHOLDER_");

                // zamiana stringa na tablice Btye[]
                byte[] toEncryptArray = new UTF8Encoding().GetBytes(tekst);

                // rozpoczynamy zabawe w szyfrowanie
                var rDel = new RijndaelManaged();
                // With the default CBC and PKCS7 settings, the output grows to the next multiple
                // of 16 bytes. A 5-byte input becomes 16 bytes, which is 24 Base64 characters.
                var memoryStream = new MemoryStream();

                var wyszyfrowanie = rDel.CreateEncryptor(keyArray, inicializacja);

                var csEncrypt = new CryptoStream(memoryStream, wyszyfrowanie, CryptoStreamMode.Write);
                csEncrypt.Write(toEncryptArray, 0, toEncryptArray.Length);
                // This writes the padded last block. Without it the stream lacks that block and
                // the text cannot be decrypted.
                csEncrypt.FlushFinalBlock();

                return Convert.ToBase64String(memoryStream.ToArray());
            }
            catch
            {
                // Any failure, such as a null argument, returns "". Encrypting "" still yields 24
                // characters, so an empty result always means failure.
                return "";
            }
        }

        /// <summary>
        /// Metoda do odszyfrowania z Base64. Również wersja 1.0
        /// </summary>
        /// <param name="tekst"></param>
        /// <returns></returns>
        public static String Deszyfruj(string tekst)
        {
            try
            {
                // podane dane nie mogą być długie (32 char dla Key oraz 16 char dla IV)
                byte[] keyArray = Encoding.ASCII.GetBytes("KEY1_PLACEHOLDER_0123456789ABCDE");
                byte[] inicializacja = Encoding.ASCII.GetBytes("IV1_PLACEHOLDER_");

                // zamiana stringa na tablice Btye[]
                byte[] buffer = Convert.FromBase64String(tekst);

                // rozpoczynamy zabawe w deszyfrowanie
                var rDel = new RijndaelManaged();

                var odszyfrowywanie = rDel.CreateDecryptor(keyArray, inicializacja);
                var csDecryptor = new CryptoStream(new MemoryStream(buffer),
                    odszyfrowywanie,
                    CryptoStreamMode.Read);

                // The ciphertext is never shorter than the plaintext, so this buffer fits it.
                // Unused trailing bytes stay zero.
                var result = new byte[buffer.Length];
                csDecryptor.Read(result, 0, result.Length);

                // Removing "\0" trims those trailing zeros. It also drops any NUL characters that
                // were in the original text.
                return new UTF8Encoding().GetString(result).Replace("\0", "");
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Metoda służaca to szyfrowania stringow v2.0
        /// </summary>
        /// <param name="tekst"></param>
        /// <returns></returns>
        public static string Szyfrujv2(string tekst)
        {
            try
            {
                // podane dane nie mogą być długie (32 char dla Key oraz 16 char dla IV)
                byte[] klucze = Encoding.ASCII.GetBytes("KEY2_PLACEHOLDER_0123456789ABCDE");
                // The v2 key and IV differ from v1. Text from Szyfruj cannot be read by
                // Deszyfrujv2, and the reverse also holds.
                byte[] inicializacja = Encoding.ASCII.GetBytes("IV2_PLACEHOLDER_XYZ");

                // zamiana stringa na tablice Btye[]
                byte[] toEncryptArray = new UTF8Encoding().GetBytes(tekst);

                // rozpoczynamy zabawe w szyfrowanie
                var rDel = new RijndaelManaged();
                var memoryStream = new MemoryStream();

                var wyszyfrowanie = rDel.CreateEncryptor(klucze, inicializacja);

                var csEncrypt = new CryptoStream(memoryStream, wyszyfrowanie, CryptoStreamMode.Write);
                csEncrypt.Write(toEncryptArray, 0, toEncryptArray.Length);
                csEncrypt.FlushFinalBlock();

                return Convert.ToBase64String(memoryStream.ToArray());
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Metoda do odszyfrowania z Base64. Również wersja 2.0
        /// </summary>
        /// <param name="tekst"></param>
        /// <returns></returns>
        public static string Deszyfrujv2(string tekst)
        {
            try
            {
                // podane dane nie mogą być długie (32 char dla Key oraz 16 char dla IV)
                byte[] klucze = Encoding.ASCII.GetBytes("KEY2_PLACEHOLDER_0123456789ABCDE");

                // Must stay identical to the pair in Szyfrujv2.
                byte[] inicializacja = Encoding.ASCII.GetBytes("IV2_PLACEHOLDER_XYZ");

                // zamiana stringa na tablice Btye[]
                byte[] buffer = Convert.FromBase64String(tekst);

                // rozpoczynamy zabawe w deszyfrowanie
                var rDel = new RijndaelManaged();

                var odszyfrowywanie = rDel.CreateDecryptor(klucze, inicializacja);
                var csDecryptor = new CryptoStream(new MemoryStream(buffer),
                    odszyfrowywanie,
                    CryptoStreamMode.Read);

                var result = new byte[buffer.Length];
                csDecryptor.Read(result, 0, result.Length);

                // As in Deszyfruj, this strips the zero-filled tail and any NUL characters in the
                // text.
                return new UTF8Encoding().GetString(result).Replace("\0", "");
            }
            catch
            {
                return "";
            }
        }

    }
}

/*
 * Runs the sample login flow: the connection settings dialog must return OK, then its encrypted
 * connection string is decrypted and opened, and LogowanieGT checks the saved user against that
 * connection. The company name and NIP are read and shown only after a successful login. Any
 * earlier exit leaves without a message, and the using blocks close the connection and the dialog.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using SolveBex;
using Telerik.WinControls;

namespace Przyklad
{
    /// <summary>
    /// Przykład: ustawienia połączenia (ParametryPolaczeniaGT), logowanie do podmiotu (LogowanieGT),
    /// a po zalogowaniu nazwa i NIP firmy.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            using (ParametryPolaczeniaGT ustawienia = new ParametryPolaczeniaGT())
            {
                if (ustawienia.ShowDialog() != DialogResult.OK)
                    return;

                // Get_Connection holds the string encrypted, so it is decrypted before
                // SqlConnection can use it.
                string sPolaczenie = Pomocne.Deszyfrujv2(ustawienia.Get_Connection);
                using (SqlConnection polaczenie = new SqlConnection(sPolaczenie))
                {
                    polaczenie.Open();
                    LogowanieGT logowanie = new LogowanieGT(ustawienia.Get_User, polaczenie);
                    if (!logowanie.IsAuthenticated)
                        return;

                    RadMessageBox.Show(string.Format("Firma: {0}\nNIP: {1}", Pomocne.DajNazwe(sPolaczenie), Pomocne.DajNIP(sPolaczenie)),
                                       "Zalogowano", MessageBoxButtons.OK, RadMessageIcon.Info);
                }
            }
        }
    }
}

/*
 * UI tests that drive the real settings and login dialogs against the SQL Server fixture. Controls
 * are found by their designer names, clicks are raised through the protected OnClick, and error or
 * success texts are read by reflection from the forms' private ErrorProvider fields. A modal
 * dialog blocks the test thread, so WOknie starts a WinForms timer that finds the shown dialog on
 * the message loop and runs the test's steps there. An exception in those steps is kept in
 * bladWOknie and closes the dialog so that ShowDialog returns, and the test asserts on it
 * afterwards.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SolveBex;
using Telerik.WinControls.UI;
using Xunit;

namespace SolveBex.Tests
{
    [Collection("SerwerSql")]
    public class OknaTests
    {
        private readonly SerwerSql serwer;
        /// <summary>
        /// Set when the steps run inside a dialog throw, so a failed assertion there is reported
        /// once ShowDialog has returned.
        /// </summary>
        private Exception bladWOknie;

        public OknaTests(SerwerSql serwer)
        {
            this.serwer = serwer;
        }

        /// <summary>
        /// Searches nested controls too; Single throws if the name is missing or appears more than
        /// once, so a renamed control fails the test at once.
        /// </summary>
        private static T Kontrolka<T>(Form okno, string nazwa) where T : Control
        {
            return (T)okno.Controls.Find(nazwa, true).Single();
        }

        private static void Kliknij(Control kontrolka)
        {
            // OnClick is protected and is therefore called by reflection; it raises Click as a
            // user click would, also on labels, which have no PerformClick.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(kontrolka, new object[] { EventArgs.Empty });
        }

        private static string Komunikat(Form okno, string dostawca, Control kontrolka)
        {
            // dostawca names a private ErrorProvider field of the form; GetError returns the text
            // set for that control, or an empty string when none is set.
            var pole = okno.GetType().GetField(dostawca, BindingFlags.NonPublic | BindingFlags.Instance);
            return ((ErrorProvider)pole.GetValue(okno)).GetError(kontrolka);
        }

        private static string[] Teksty(RadDropDownList lista)
        {
            return Enumerable.Range(0, lista.Items.Count).Select(i => lista.Items[i].Text).ToArray();
        }

        /// <summary>Runs akcja on the dialog of type T once it is shown (a modal dialog blocks its caller).</summary>
        private Timer WOknie<T>(Action<T> akcja) where T : Form
        {
            // A WinForms timer ticks on the UI thread's message loop, which keeps running while
            // ShowDialog blocks, so the steps run on the dialog's own thread.
            var zegar = new Timer { Interval = 100 };
            zegar.Tick += (s, e) =>
            {
                // Only a visible form counts, so a dialog that is created but not yet shown is
                // picked up on a later tick.
                T okno = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (okno == null)
                    return;
                // Stopped before the steps run, so that a slow action is not started again by the
                // next tick.
                zegar.Stop();
                try
                {
                    akcja(okno);
                }
                catch (Exception ex)
                {
                    bladWOknie = ex;
                    // Closing ends ShowDialog; without it the test would wait forever on a modal
                    // dialog that nobody closes.
                    okno.Close();
                }
            };
            zegar.Start();
            // The caller disposes the timer with using, which also stops it if no dialog ever
            // appeared.
            return zegar;
        }

        [Fact]
        public void ParametryPolaczeniaOdSerweraDoZapisanychUstawien()
        {
            string sPolaczenie, sUzytkownik;
            using (var okno = new ParametryPolaczeniaGT())
            {
                // These steps run inside the modal dialog opened by ShowDialog further down.
                using (WOknie<ParametryPolaczeniaGT>(otwarte =>
                {
                    Kontrolka<RadDropDownList>(otwarte, "radSerwerSQL").Text = serwer.Serwer;
                    Kontrolka<RadTextBox>(otwarte, "radUserSQL").Text = SerwerSql.Login;
                    var hasloSQL = Kontrolka<RadTextBox>(otwarte, "radUserSQLHaslo");
                    var testSQL = Kontrolka<RadLabel>(otwarte, "radLBLtestSQL");
                    // A wrong SQL password must yield the server's "Login failed" text after a
                    // fixed prefix, and the right one must yield the success text.
                    hasloSQL.Text = "zle";
                    Kliknij(testSQL);
                    Assert.StartsWith("Błąd połączenia ...Login failed", Komunikat(otwarte, "errorProviderPolaczenieSQL", testSQL));
                    hasloSQL.Text = SerwerSql.Haslo;
                    Kliknij(testSQL);
                    Assert.Equal("Połączenie do serwera SQL zakończone sukcesem!", Komunikat(otwarte, "errorProviderPolaczenieSQL", testSQL));

                    // By this point the company list holds GT_Firma and the user list holds its
                    // two users.
                    Assert.Equal(new[] { "GT_Firma" }, Teksty(Kontrolka<RadDropDownList>(otwarte, "radPodmioty")));
                    var uzytkownicy = Kontrolka<RadDropDownList>(otwarte, "radUzytkownicy");
                    Assert.Equal(new[] { "Kowalski Jan", "Nowak Anna" }, Teksty(uzytkownicy));
                    // The user list stays disabled until automatic login is ticked.
                    Assert.False(uzytkownicy.Enabled);
                    Kontrolka<RadCheckBox>(otwarte, "radAutomatycznyLogin").Checked = true;
                    Assert.True(uzytkownicy.Enabled);

                    var haslo = Kontrolka<RadTextBox>(otwarte, "radHasloUzytkownika");
                    var testUser = Kontrolka<RadLabel>(otwarte, "radLBLtestUser");
                    // Tajne#1 is Kowalski Jan's password in GT_Firma; a wrong one gives the error
                    // text and the right one the success text.
                    haslo.Text = "zle";
                    Kliknij(testUser);
                    Assert.StartsWith("Błąd logowania!\nSprawdź", Komunikat(otwarte, "errorProviderPolaczenieGT", testUser));
                    haslo.Text = "Tajne#1";
                    Kliknij(testUser);
                    Assert.Equal("Logowanie do podmiotu zakończone sukcesem!", Komunikat(otwarte, "errorProviderPolaczenieGT", testUser));

                    // Saving must close the dialog with OK, which is the result asserted just
                    // below.
                    Kliknij(Kontrolka<RadButton>(otwarte, "radBTNzapisz"));
                }))
                {
                    Assert.Equal(DialogResult.OK, okno.ShowDialog());
                }
                Assert.Null(bladWOknie);
                sPolaczenie = okno.Get_Connection;
                sUzytkownik = okno.Get_User;
            }
            // The saved user is the encrypted text id|name|password of the first user.
            Assert.Equal("1|Kowalski Jan|Tajne#1", Pomocne.Deszyfrujv2(sUzytkownik));

            // Reopening with the saved strings must fill every field back, and the strings it
            // returns decrypt to the same values; they are compared only after decryption.
            using (var okno = new ParametryPolaczeniaGT(sPolaczenie, sUzytkownik))
            {
                Assert.Equal(serwer.Serwer, Kontrolka<RadDropDownList>(okno, "radSerwerSQL").Text);
                Assert.Equal(SerwerSql.Login, Kontrolka<RadTextBox>(okno, "radUserSQL").Text);
                Assert.Equal(SerwerSql.Haslo, Kontrolka<RadTextBox>(okno, "radUserSQLHaslo").Text);
                Assert.Equal("GT_Firma", Kontrolka<RadDropDownList>(okno, "radPodmioty").Text);
                Assert.Equal(1, Kontrolka<RadDropDownList>(okno, "radUzytkownicy").SelectedValue);
                Assert.Equal("Tajne#1", Kontrolka<RadTextBox>(okno, "radHasloUzytkownika").Text);
                Assert.Equal(Pomocne.Deszyfrujv2(sPolaczenie), Pomocne.Deszyfrujv2(okno.Get_Connection));
                Assert.Equal(Pomocne.Deszyfrujv2(sUzytkownik), Pomocne.Deszyfrujv2(okno.Get_User));
            }
        }

        [Fact]
        public void OdswiezanieListAutentykacjaWindowsIAnuluj()
        {
            // Empty saved settings leave the server list empty.
            using (var pierwszeUruchomienie = new ParametryPolaczeniaGT("", ""))
            {
                Assert.Empty(Teksty(Kontrolka<RadDropDownList>(pierwszeUruchomienie, "radSerwerSQL")));
            }
            string sPolaczenie = Pomocne.Szyfrujv2(serwer.Polaczenie("GT_Archiwum"));
            using (var okno = new ParametryPolaczeniaGT(sPolaczenie, Pomocne.Szyfrujv2("")))
            {
                var podmioty = Kontrolka<RadDropDownList>(okno, "radPodmioty");
                var uzytkownicy = Kontrolka<RadDropDownList>(okno, "radUzytkownicy");
                Assert.Equal(new[] { "GT_Archiwum" }, Teksty(podmioty));
                Assert.Empty(Teksty(uzytkownicy));
                var automatycznyLogin = Kontrolka<RadCheckBox>(okno, "radAutomatycznyLogin");
                Assert.False(automatycznyLogin.Checked);
                automatycznyLogin.Checked = true;
                // With no user chosen, ticking automatic login still gives an encrypted empty user
                // string.
                Assert.Equal("", Pomocne.Deszyfrujv2(okno.Get_User));

                // After the refresh GT_Archiwum is gone from the company list, and GT_Firma with
                // its two users is listed.
                Kliknij(Kontrolka<RadButton>(okno, "radBTNrefreshPodmioty"));
                Assert.Equal(new[] { "GT_Firma" }, Teksty(podmioty));
                Assert.Equal(new[] { "Kowalski Jan", "Nowak Anna" }, Teksty(uzytkownicy));
                // The list is cleared by hand, so the next assertion proves that the users button
                // loads the users again.
                uzytkownicy.Items.Clear();
                Kliknij(Kontrolka<RadButton>(okno, "radBTNrefreschUsers"));
                Assert.Equal(new[] { "Kowalski Jan", "Nowak Anna" }, Teksty(uzytkownicy));

                var autentykacja = Kontrolka<RadCheckBox>(okno, "radAutentykacja");
                // Windows authentication disables both SQL login fields, and the connection string
                // then starts with Integrated Security and the GT_Firma catalog.
                autentykacja.Checked = true;
                Assert.False(Kontrolka<RadTextBox>(okno, "radUserSQL").Enabled);
                Assert.False(Kontrolka<RadTextBox>(okno, "radUserSQLHaslo").Enabled);
                Assert.StartsWith("Integrated Security=True;Initial Catalog=GT_Firma;", Pomocne.Deszyfrujv2(okno.Get_Connection));
                autentykacja.Checked = false;
                Assert.True(Kontrolka<RadTextBox>(okno, "radUserSQLHaslo").Enabled);

                // Mono does not implement SqlDataSourceEnumerator: the server list stays empty.
                var serwery = Kontrolka<RadDropDownList>(okno, "radSerwerSQL");
                Kliknij(Kontrolka<RadButton>(okno, "radBTNrefreshDB"));
                Assert.Empty(Teksty(serwery));
                // Refreshing the server list also leaves the company list empty.
                Assert.Empty(Teksty(podmioty));

                // Cancel must end ShowDialog with DialogResult.Cancel.
                using (WOknie<ParametryPolaczeniaGT>(otwarte => Kliknij(Kontrolka<RadButton>(otwarte, "radBTNanuluj"))))
                {
                    Assert.Equal(DialogResult.Cancel, okno.ShowDialog());
                }
            }
        }

        [Fact]
        public void DaneFirmyZeZlymHaslemSQLPokazujaBladIDajaPustyTekst()
        {
            // With a wrong SQL password each helper shows an error window, whose title the timer
            // records before closing it, and returns an empty string.
            string firma = serwer.Polaczenie("GT_Firma", "zle");
            foreach (Func<string, string> daj in new Func<string, string>[] { Pomocne.DajNazwe, Pomocne.DajNIP })
            {
                string tytul = null;
                using (WOknie<Form>(okno => { tytul = okno.Text; okno.Close(); }))
                {
                    Assert.Equal("", daj(firma));
                }
                // The window title is the helper's method name followed by "()", for example
                // "DajNazwe()".
                Assert.Equal(daj.Method.Name + "()", tytul);
            }
        }

        [Fact]
        public void LogowanieZParametrowBezOkna()
        {
            using (var polaczenie = new SqlConnection(serwer.Polaczenie("GT_Firma")))
            {
                polaczenie.Open();
                bool pokazane = false;
                // The timer records whether a login window appears; with the right password, or
                // with no password for a user who has none, none should appear.
                using (WOknie<LogowanieGT>(okno => { pokazane = true; okno.Close(); }))
                {
                    // The user data is the encrypted text "id|name|password".
                    var zHaslem = new LogowanieGT(Pomocne.Szyfrujv2("1|Kowalski Jan|Tajne#1"), polaczenie);
                    var bezHasla = new LogowanieGT(Pomocne.Szyfrujv2("2|Nowak Anna|"), polaczenie);
                    Assert.True(zHaslem.IsAuthenticated);
                    Assert.Equal(1, zHaslem.IdUsera);
                    Assert.True(bezHasla.IsAuthenticated);
                }
                Assert.False(pokazane);

                // Without a password only a user who has none in the database is logged in.
                using (WOknie<LogowanieGT>(okno => { pokazane = true; okno.Close(); }))
                {
                    Assert.False(new LogowanieGT(Pomocne.Szyfrujv2("1|Kowalski Jan|"), polaczenie).IsAuthenticated);
                }
                // A missing password for Kowalski Jan makes the login window appear; the timer
                // closes it, and the login fails.
                Assert.True(pokazane);
            }
        }

        [Fact]
        public void LogowanieWOknieZlymAPotemDobrymHaslem()
        {
            using (var polaczenie = new SqlConnection(serwer.Polaczenie("GT_Firma")))
            {
                polaczenie.Open();
                string haslaPrzedPoprawnym = null;
                // A wrong saved password opens the login window with user 1 selected; these steps
                // fail once and then log in from inside it.
                using (WOknie<LogowanieGT>(okno =>
                {
                    var lista = Kontrolka<RadDropDownList>(okno, "radDDLuzytkownicy");
                    Assert.Equal(new[] { "Kowalski Jan", "Nowak Anna" }, Teksty(lista));
                    Assert.Equal(1, lista.SelectedValue);
                    var haslo = Kontrolka<RadTextBox>(okno, "radTBhaslo");
                    haslo.Text = "zle";
                    Kliknij(Kontrolka<RadButton>(okno, "radBTNloguj"));
                    // After a failed attempt the password box is empty and the window stays open;
                    // the second click, with the right password, ends the dialog.
                    haslaPrzedPoprawnym = haslo.Text;
                    Assert.True(okno.Visible);
                    haslo.Text = "Tajne#1";
                    Kliknij(Kontrolka<RadButton>(okno, "radBTNloguj"));
                }))
                {
                    // The constructor shows the window modally and returns only after the steps
                    // above end it, so its result reflects the second attempt.
                    var logowanie = new LogowanieGT(Pomocne.Szyfrujv2("1|Kowalski Jan|nie to"), polaczenie);
                    Assert.Null(bladWOknie);
                    Assert.Equal("", haslaPrzedPoprawnym);
                    Assert.True(logowanie.IsAuthenticated);
                }
            }
        }

        [Fact]
        public void LogowanieDlaWywolujacegoOtwieraPolaczenieIAnulujNieLoguje()
        {
            // The connection is passed closed; the constructor taking an id opens it and selects
            // user 2.
            using (var polaczenie = new SqlConnection(serwer.Polaczenie("GT_Firma")))
            using (var logowanie = new LogowanieGT(2, polaczenie))
            {
                Assert.Equal(System.Data.ConnectionState.Open, polaczenie.State);
                Assert.Equal(2, Kontrolka<RadDropDownList>(logowanie, "radDDLuzytkownicy").SelectedValue);
                // Cancelling the shown dialog must leave IsAuthenticated false.
                using (WOknie<LogowanieGT>(okno => Kliknij(Kontrolka<RadButton>(okno, "radBTNanuluj"))))
                {
                    logowanie.ShowDialog();
                }
                Assert.Null(bladWOknie);
                Assert.False(logowanie.IsAuthenticated);
            }
        }
    }
}

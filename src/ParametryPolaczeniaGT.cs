/*
 * Edits, in a modal dialog, the SQL Server connection and an optional automatic-login user for a
 * database. The two-string constructor fills the controls by parsing a connection string and an
 * "id|name|password" user string, each passed through Pomocne.Deszyfrujv2 first. Get_Connection
 * and Get_User rebuild both strings from whatever the controls show and pass them through
 * Pomocne.Szyfrujv2. Changes cascade: selecting a server reloads the database list, and selecting
 * a database reloads the user list. The bLadowanie flag is shared between the parsing methods and
 * the server handler so that loading saved settings does not replace them with a fresh query.
 * Every loader swallows its exceptions, which can leave a list it cleared empty.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using InsERT;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;

namespace SolveBex
{

    public partial class ParametryPolaczeniaGT : RadForm
    {
        /// <summary>
        /// True while saved settings are written into the controls.
        /// radDDLserwerSQL_SelectedIndexChanged checks it so that selecting the saved server does
        /// not run LoadDatabase, which would clear radPodmioty and drop the saved database name.
        /// </summary>
        bool bLadowanie;

        /// <summary>
        /// Leaves every list empty and both checkboxes unchecked; the lists fill only through the
        /// refresh buttons or a server selection.
        /// </summary>
        public ParametryPolaczeniaGT()
        {
            InitializeComponent();
        }

        public ParametryPolaczeniaGT(string sConnString,string sUserLogin)
        {
            InitializeComponent();

            // SQL settings must be applied first: selecting the saved database loads
            // radUzytkownicy, and UstawKontrolkiUsera then looks up the saved user id in that
            // list.
            UstawKontrolkiSQL(Pomocne.Deszyfrujv2(sConnString));
            UstawKontrolkiUsera(Pomocne.Deszyfrujv2(sUserLogin));
        }

        public string Get_Connection
        {
            get
            {
                // Reflects the controls at the moment it is read, normally after the dialog
                // returns OK.
                return Pomocne.Szyfrujv2(ZrobConnString());
            }
        }

        /// <summary>
        /// This is empty before encryption when automatic login is off or no user is selected.
        /// </summary>
        public string Get_User
        {
            get
            {
                return Pomocne.Szyfrujv2(ZrobGetUser());                
            }
        }

        /// <summary>
        /// Each ';'-separated part is matched by substring, not by exact key, and its value is
        /// everything after the first '='. For example, "User ID=sa" gives "sa". A part with no '='
        /// gives IndexOf -1 plus 1, which is 0, so the whole part is used. A part matching none of
        /// the keys, such as "Persist Security Info=True", is ignored.
        /// </summary>
        void UstawKontrolkiSQL(string sConnString)
        {
            try
            {
                bLadowanie = true;

                string[] tblParam = sConnString.Split(';');

                foreach (string sParam in tblParam)
                {
                    if (sParam.IndexOf("Password", 0) > -1)
                    {
                        radUserSQLHaslo.Text = sParam.Substring(sParam.IndexOf("=", 0) + 1);
                    }
                    else if (sParam.IndexOf("Integrated Security", 0) > -1)
                    {
                        // Any non-empty value checks the box. Only an empty value, as in
                        // "Integrated Security=", clears it and empties both SQL login fields.
                        if (sParam.Substring(sParam.IndexOf("=", 0) + 1).Length > 0)
                            radAutentykacja.Checked = true;
                        else
                        {
                            radAutentykacja.Checked = false;
                            radUserSQL.Text = "";
                            radUserSQLHaslo.Text = "";
                        }

                        // Set here as well, because CheckStateChanged fires only when the state
                        // actually changes.
                        radUserSQL.Enabled = !radAutentykacja.Checked;
                        radUserSQLHaslo.Enabled = !radAutentykacja.Checked;
                    }
                    else if (sParam.IndexOf("User ID", 0) > -1)
                    {
                        radUserSQL.Text = sParam.Substring(sParam.IndexOf("=", 0) + 1);
                    }
                    else if (sParam.IndexOf("Initial Catalog", 0) > -1)
                    {
                        // Items are appended, not replaced. A string from ZrobConnString holds one
                        // catalog and one source, so each list holds just the saved name until a
                        // refresh.
                        radPodmioty.Items.Add(sParam.Substring(sParam.IndexOf("=", 0) + 1));
                    }
                    else if (sParam.IndexOf("Data Source", 0) > -1)
                    {

                        radSerwerSQL.Items.Add(sParam.Substring(sParam.IndexOf("=", 0) + 1));
                    }
                }
                return;
            }
            catch
            {
                // The finally block still runs after either return.
                return;
            }
            finally
            {
                // This runs even when parsing fails. Index 0 is the single saved entry, if any.
                if (radSerwerSQL.Items.Count > 0) radSerwerSQL.SelectedIndex = 0;
                if (radPodmioty.Items.Count > 0) radPodmioty.SelectedIndex = 0;
                bLadowanie = false;
            }
        }

        void UstawKontrolkiUsera(string sUserLogin)
        {
            try
            {
                bLadowanie = true;

                // An empty string means automatic login is off. The enabled states set below match
                // what radCBautomatycznyLogin_CheckStateChanged would set.
                if (sUserLogin.Length > 0)
                {
                    // The expected format is "id|display name|password" as written by ZrobGetUser.
                    // Only parts 0 and 2 are read; the password keeps any '|' it holds.
                    string[] tblUser = sUserLogin.Split(new char[] { '|' }, 3);

                    radAutomatycznyLogin.Checked = true;
                    radUzytkownicy.Enabled = true;
                    radHasloUzytkownika.Enabled = true;
                    radLBLtestUser.Enabled = true;

                    // Convert.ToInt32 throws on a non-numeric id. The catch then leaves the box
                    // checked but the password empty.
                    PomocneRad.PomocneDropDownList.UstawWybrany(ref radUzytkownicy,Convert.ToInt32(tblUser[0]));

                    // Throws IndexOutOfRange if the string has fewer than three parts; the user
                    // selection made above stays.
                    radHasloUzytkownika.Text = tblUser[2];
                }
                else
                {
                    radAutomatycznyLogin.Checked = false;
                    radUzytkownicy.Enabled = false;
                    radHasloUzytkownika.Enabled = false;
                    radLBLtestUser.Enabled = false;
                }
                return;
            }
            catch
            {
                return;
            }
            finally
            {
                bLadowanie = false;
            }
        }

        /// <summary>
        /// Swaps in the loading image and forces a repaint, because GetDataSources blocks the UI
        /// thread until the network enumeration ends.
        /// </summary>
        void LoadServers()
        {
            radBTNrefreshDB.Image = Properties.Resources.loading;
            radBTNrefreshDB.Refresh();

            try
            {              
                radSerwerSQL.Items.Clear();
                // Databases are cleared too, since they belonged to the previously listed server.
                radPodmioty.Items.Clear();

                DataTable table = SqlDataSourceEnumerator.Instance.GetDataSources();

                for (Int32 i = 0; i < table.Rows.Count; i++)
                {
                    // A default instance (empty InstanceName) is listed by its server name alone.
                    radSerwerSQL.Items.Add(table.Rows[i]["ServerName"] + (table.Rows[i]["InstanceName"].ToString().Length > 0 ? "\\" + table.Rows[i]["InstanceName"] : ""));
                }
                // Selecting the first server raises radDDLserwerSQL_SelectedIndexChanged;
                // bLadowanie is false here, so databases for that server are loaded.
                radSerwerSQL.SelectedIndex = 0;
            }
            catch (Exception)
            {
            }

            // Runs after every outcome, since the catch above swallows all exceptions.
            radBTNrefreshDB.Image = Properties.Resources.refresh_icon;
        }

        /// <summary>
        /// Uses the database currently chosen in radPodmioty, through ZrobConnString. It lists
        /// users with uz_Status=1, each named "surname first name", and passes every id and name to
        /// PomocneRad.PomocneDropDownList.DodajElement.
        /// </summary>
        void LoadUsers()
        {
            string strQuery = "SELECT uz_Id AS idUser,uz_Nazwisko+' '+uz_Imie AS NazwaUser FROM pd_Uzytkownik WHERE uz_Status=1";

            radUzytkownicy.Items.Clear();

            try
            {
                using (SqlConnection nztPolaczenie = new SqlConnection(ZrobConnString()))
                {
                    nztPolaczenie.Open();

                    using (SqlCommand nztCommand = new SqlCommand(strQuery, nztPolaczenie))
                    {
                        using (SqlDataReader nztDataReader = nztCommand.ExecuteReader())
                        {
                            while (nztDataReader.Read())
                            {                                
                                PomocneRad.PomocneDropDownList.DodajElement(ref radUzytkownicy, Convert.ToInt32(nztDataReader["idUser"]), Convert.ToString(nztDataReader["NazwaUser"]));
                            }
                        }
                    }
                }
                return;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                // Preselects the first user so that ZrobGetUser finds a SelectedItem when
                // automatic login is on.
                if (radUzytkownicy.Items.Count > 0) radUzytkownicy.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Lists the server's ONLINE databases from master.dbo.sysdatabases. Each one is opened
        /// separately and kept only if the check below returns 1.
        /// </summary>
        void LoadDatabase(bool bInsert = true)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            
            try
            {
                string strQuery = "SELECT name FROM master.dbo.sysdatabases WHERE databasepropertyex( name, 'status' ) = 'ONLINE'";

                radPodmioty.Items.Clear();

                SqlCommand nztCommand;
                SqlDataReader nztDataReader;

                using (SqlConnection nztPolaczenie = new SqlConnection(ZrobConnString()))
                {
                    nztPolaczenie.Open();

                    using (nztCommand = new SqlCommand(strQuery, nztPolaczenie))
                    using (nztDataReader = nztCommand.ExecuteReader())
                    {
                        while (nztDataReader.Read())
                        {
                            // A second connection is opened per database while the outer reader
                            // stays open. A database that the login cannot open is skipped.
                            using (SqlConnection nztTestPolaczeniaGT = new SqlConnection(ZrobTestConnString(nztDataReader["name"].ToString())))
                            {
                                try
                                {
                                    nztTestPolaczeniaGT.Open();
                                }
                                catch (SqlException)
                                {
                                    continue;
                                }

                                // Returns one bit row. It is 1 when the database has a
                                // database-level extended property named 'inspdm' whose value is
                                // 'true'. With all arguments NULL, fn_listextendedproperty lists
                                // database-level properties.
                                using(SqlCommand nztCommandGT = new SqlCommand("SELECT CONVERT( BIT, CASE WHEN EXISTS(SELECT name, value FROM ::fn_listextendedproperty( NULL, NULL, NULL, NULL, NULL, NULL, NULL ) WHERE name = 'inspdm' and convert(sysname, value) = 'true' ) THEN 1 ELSE 0 END )", nztTestPolaczeniaGT))                            
                                    using (SqlDataReader nztDataReaderGT = nztCommandGT.ExecuteReader())
                                {
                                    while (nztDataReaderGT.Read())
                                    {
                                        if ((Boolean)nztDataReaderGT[0])
                                        {
                                            radPodmioty.Items.Add(nztDataReader["name"].ToString());
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // Selecting the first database raises radDDLpodmioty_SelectedIndexChanged, which
                // reloads the users for it.
                if (radPodmioty.Items.Count > 0) radPodmioty.SelectedIndex = 0;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Example: with Windows auth, database "X" and server "S", this gives "Integrated
        /// Security=True;Initial Catalog=X;Data Source=S". Otherwise User ID and Password come from
        /// the SQL login fields.
        /// </summary>
        string ZrobConnString()
        {
            string sConnString = "";

            if (radAutentykacja.Checked)
                sConnString = string.Format("Integrated Security=True;" + "Initial Catalog={0};Data Source={1}", radPodmioty.Text, radSerwerSQL.Text);
            else
                sConnString = string.Format("Persist Security Info=True;" + "User ID={0};Password={1};Initial Catalog={2};Data Source={3}", radUserSQL.Text, radUserSQLHaslo.Text, radPodmioty.Text, radSerwerSQL.Text);
            return sConnString;
        }

        string ZrobGetUser()
        {
            string sUser = "";

            if (radAutomatycznyLogin.Checked && radUzytkownicy.SelectedItem != null)
            {
                sUser = string.Format("{0}|{1}|{2}",radUzytkownicy.SelectedItem.Value, radUzytkownicy.SelectedItem.Text, radHasloUzytkownika.Text);
            }
            return sUser;
        }

        /// <summary>
        /// Same layout as ZrobConnString, with strDatabase in place of radPodmioty.Text, so each
        /// database found can be opened with the current credentials.
        /// </summary>
        string ZrobTestConnString(string strDatabase)
        {
            string sConnString = "";

            if (radAutentykacja.Checked)
                sConnString = string.Format("Integrated Security=True;" + "Initial Catalog={0};Data Source={1}", strDatabase, radSerwerSQL.Text);
            else
                sConnString = string.Format("Persist Security Info=True;" + "User ID={0};Password={1};Initial Catalog={2};Data Source={3}", radUserSQL.Text, radUserSQLHaslo.Text, strDatabase, radSerwerSQL.Text);
            return sConnString;
        }

        /// <summary>
        /// Same layout again. radLBLtestSQL_Click passes an empty name, leaving Initial Catalog
        /// empty.
        /// </summary>
        string ZrobDBConnString(string strDatabase)
        {
            string sConnString = "";

            if (radAutentykacja.Checked)
                sConnString = string.Format("Integrated Security=True;" + "Initial Catalog={0};Data Source={1}", strDatabase, radSerwerSQL.Text);
            else
                sConnString = string.Format("Persist Security Info=True;" + "User ID={0};Password={1};Initial Catalog={2};Data Source={3}", radUserSQL.Text, radUserSQLHaslo.Text, strDatabase, radSerwerSQL.Text);
            return sConnString;
        }

        /// <summary>
        /// An empty Initial Catalog makes SqlClient open the login's default database, so only the
        /// server and credentials are tested. This works before any database is chosen. On success
        /// the OK icon is shown and the database list is reloaded.
        /// </summary>
        private void radLBLtestSQL_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            try
            {
                using (SqlConnection polaczenieGT = new SqlConnection())
                {
                    polaczenieGT.ConnectionString = ZrobDBConnString("");
                    polaczenieGT.Open();

                    errorProviderPolaczenieSQL.Clear();
                    errorProviderPolaczenieSQL.Icon = Properties.Resources._16_ok;
                    errorProviderPolaczenieSQL.SetError(radLBLtestSQL, "Połączenie do serwera SQL zakończone sukcesem!");
                    polaczenieGT.Close();
                    // LoadDatabase catches its own errors, so the catch below reports only a
                    // failed connection.
                    LoadDatabase(true);

                }

            }
            catch (Exception exc)
            {
                errorProviderPolaczenieSQL.Icon = Properties.Resources._16_not_ok;
                errorProviderPolaczenieSQL.SetError(radLBLtestSQL, "Błąd połączenia ..." + exc.Message);
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Reads the stored password of the selected user and compares it, via InsERT
        /// Dodatki.SzyfrySaRowne, with Dodatki.Szyfruj applied to the typed password. The result is
        /// shown through errorProviderPolaczenieGT.
        /// </summary>
        private void radLBLtestUser_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            string hasloUzytkownika = "";
            bool zalogowano = false;
            InsERT.Dodatki dodatki = null;

            try
            {
                SqlDataReader nztDataReader;

                using (SqlConnection nztPolaczenie = new SqlConnection(ZrobConnString()))
                {
                    nztPolaczenie.Open();

                    // With no user selected, Convert.ToInt32 of a null SelectedValue gives 0.
                    var sqlPassword = string.Format("SELECT uz_Haslo FROM pd_Uzytkownik WHERE uz_Id={0}", Convert.ToInt32(radUzytkownicy.SelectedValue));

                    using (SqlCommand nztCommand = new SqlCommand(sqlPassword, nztPolaczenie))
                    {
                        using (nztDataReader = nztCommand.ExecuteReader())
                        {
                            while (nztDataReader.Read())
                            {
                                // If several rows come back, the last one wins. If none do, the
                                // stored password stays "".
                                hasloUzytkownika = nztDataReader["uz_Haslo"].ToString();
                            }
                        }

                        nztCommand.Dispose();

                        dodatki = new Dodatki();

                        // Also accepted: an empty stored password and an empty typed password, as
                        // long as a user name is shown.
                        zalogowano = dodatki.SzyfrySaRowne(dodatki.Szyfruj(radHasloUzytkownika.Text), hasloUzytkownika) || (hasloUzytkownika == "" && radHasloUzytkownika.Text.Length == 0 && radUzytkownicy.Text.Length > 0);
                    }

                    if (!zalogowano)
                    {
                        errorProviderPolaczenieGT.Icon = Properties.Resources._16_not_ok;
                        errorProviderPolaczenieGT.SetError(radLBLtestUser, "Błąd logowania!\nSprawdź czy jest poprawna nazwa użytkownika i hasło.\nCzy nie jest włączony Capslock.");
                    }
                    else
                    {
                        errorProviderPolaczenieGT.Icon = Properties.Resources._16_ok;
                        errorProviderPolaczenieGT.SetError(radLBLtestUser, "Logowanie do podmiotu zakończone sukcesem!");
                    }
                }

            }
            catch (Exception)
            {
                errorProviderPolaczenieGT.Icon = Properties.Resources._16_not_ok;
                errorProviderPolaczenieGT.SetError(radLBLtestUser, "Błąd logowania!");
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// The SQL login fields are only used when Windows authentication is off.
        /// </summary>
        private void radCBautentykacja_CheckStateChanged(object sender, EventArgs e)
        {
            radUserSQL.Enabled = !radAutentykacja.Checked;
            radUserSQLHaslo.Enabled = !radAutentykacja.Checked;
        }

        /// <summary>
        /// The user, password and test link matter only when automatic login is on; Get_User
        /// returns an empty user part otherwise.
        /// </summary>
        private void radCBautomatycznyLogin_CheckStateChanged(object sender, EventArgs e)
        {
            radUzytkownicy.Enabled = radAutomatycznyLogin.Checked;
            radHasloUzytkownika.Enabled = radAutomatycznyLogin.Checked;
            radLBLtestUser.Enabled = radAutomatycznyLogin.Checked;
        }

        private void radBTNzapisz_Click(object sender, EventArgs e)
        {
            // The caller reads Get_Connection and Get_User after this OK result.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void radBTNanuluj_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Unlike the server handler, this one ignores bLadowanie. That lets loading saved settings
        /// fill the user list before UstawKontrolkiUsera selects the saved user.
        /// </summary>
        private void radDDLpodmioty_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            LoadUsers();
        }

        private void radDDLpodmioty_Enter(object sender, EventArgs e)
        {
        }

        private void radDDLserwerSQL_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            // Skipped while saved settings are loading, so the saved database entry survives.
            if (!bLadowanie)
                LoadDatabase(true);
        }

        private void radBTNrefreshDB_Click(object sender, EventArgs e)
        {
            // Re-enumerates servers; that also reloads databases and users through the selection
            // cascade.
            LoadServers();
        }

        private void radBTNrefreshPodmioty_Click(object sender, EventArgs e)
        {
            // Reloads the databases for the server and credentials currently shown.
            LoadDatabase(true);
        }

        private void radBTNrefreschUsers_Click(object sender, EventArgs e)
        {
            // Reloads the users of the database currently shown, keeping the first one selected.
            LoadUsers();
        }


    }
}

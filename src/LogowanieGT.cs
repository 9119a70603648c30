/*
 * A login dialog that checks a chosen user's password against the value stored in the user table,
 * over an SQL connection supplied by the caller. The string constructor decodes a '|'-separated
 * parameter holding an id, a middle field that is skipped, and a password. It tries to log in
 * silently and only shows itself modally when that fails or the decoded text is empty. The int
 * constructor only fills the user list and leaves showing the form to the caller. SprawdzLogin
 * sets the shared IsAutenticate flag and id_usera, which callers read through IsAuthenticated and
 * IdUsera after the dialog closes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace SolveBex
{
    public class LogowanieGT : RadForm
    {
        private SqlConnection _myConn;
        private Boolean IsAutenticate=false;
        private Int32 id_usera = 0;
        /// <summary>
        /// Last password read by SprawdzLogin; stays null until a row is read, and keeps its
        /// previous value if a later id matches no row.
        /// </summary>
        private String sHasloZBazy = null;

        private System.ComponentModel.IContainer components = null;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadDropDownList radDDLuzytkownicy;
        private Telerik.WinControls.UI.RadTextBox radTBhaslo;
        private Telerik.WinControls.UI.RadButton radBTNanuluj;
        private Telerik.WinControls.UI.RadButton radBTNloguj;
        private System.Windows.Forms.ErrorProvider errorProvider1;

       
        public LogowanieGT(string sParametryLogowania,SqlConnection conn)
        {
            InitializeComponent();
            _myConn = conn;
            string sParametrDeszyfrowany = Pomocne.Deszyfrujv2(sParametryLogowania);
            if (sParametrDeszyfrowany.Length > 0)
            {
                // The limit of 3 keeps any '|' inside the password, so "7|x|a|b" gives id 7 and
                // password "a|b". The text needs at least three fields and a numeric first field,
                // or the constructor throws.
                string[] sTablicaWartosci = sParametrDeszyfrowany.Split(new char[] { '|' }, 3);
                id_usera = int.Parse(sTablicaWartosci[0]);
                string sPassword = sTablicaWartosci[2];

                SprawdzLogin(id_usera, sPassword);

                //proba zalogowania z parametrow wywolania bez hasla, gdy uzytkownik nie ma hasla w bazie ===> domyslnei logowanie na operatora
                if (!IsAutenticate)
                {
                    // A NULL password column also qualifies here, because DBNull.ToString() yields
                    // "". A null sHasloZBazy, meaning no row was read, does not equal "".
                    IsAutenticate = ((sHasloZBazy == "") && (sPassword.Length == 0) && (id_usera > 0));
                }

                if (IsAutenticate == true)
                {
                    // Closes before the form is ever shown; the caller then reads IsAuthenticated.
                    this.Close();
                }
                else
                {
                    ZasilUserow(id_usera);
                    // ShowDialog blocks, so the constructor returns only after the user logs in or
                    // cancels.
                    this.ShowDialog();
                }
            }
            else
            {
                ZasilUserow(0);
                this.ShowDialog();
            }

        }

        /// <summary>
        /// Unlike the string constructor, this one opens the connection itself and does not show
        /// the form.
        /// </summary>
        public LogowanieGT(int idUsera, SqlConnection conn)
        {
            InitializeComponent();
            _myConn = conn;
            if (_myConn.State != System.Data.ConnectionState.Open)
                _myConn.Open();

            ZasilUserow(idUsera);
        }

        public Boolean IsAuthenticated
        {
            get { return IsAutenticate; }
        }

        public int IdUsera
        {
            get { return id_usera; }
        }

        /// <summary>
        /// Passes the typed text through Szyfruj and compares the result with the stored value
        /// using SzyfrySaRowne. If no row matches, the stored value stays "". Any exception leaves
        /// the result false; the string constructor does not open the connection, so it must
        /// already be open.
        /// </summary>
        private bool SprawdzLogin(Int32 idUser, String sHaslo)
        {
            IsAutenticate = false;
            try
            {
                id_usera = idUser;
                string sPassword = "";
                using (SqlCommand myCommand = new SqlCommand("SELECT uz_Haslo FROM pd_Uzytkownik WHERE uz_Id=@uz_Id", _myConn))
                {
                    myCommand.Parameters.AddWithValue("@uz_Id", id_usera);
                    using (SqlDataReader myReader = myCommand.ExecuteReader())
                    {
                        while (myReader.Read())
                        {
                            sHasloZBazy = sPassword = myReader["uz_Haslo"].ToString();
                        }
                    }
                    InsERT.Dodatki dodatki = new InsERT.Dodatki();
                    IsAutenticate = dodatki.SzyfrySaRowne(dodatki.Szyfruj(sHaslo), sPassword);
                }
            }
            catch (Exception)
            {
            }

            return IsAutenticate;
        }

        private void ZasilUserow(Int32 idUsera)
        {
            var sSql = "SELECT uz_Id AS idUser,uz_Nazwisko+' '+uz_Imie AS NazwaUser FROM pd_Uzytkownik WHERE uz_Status=1";
            try
            {
                // Fills the list with active users (uz_Status=1): value is the id, text is surname
                // then first name.
                PomocneRad.PomocneDropDownList.ZasilKontrolke(ref radDDLuzytkownicy, _myConn, sSql, "idUser", "NazwaUser");

                //domyslne ustawienie pola uzytkownika jak jest odebrane z wywolania
                if (idUsera > 0)
                {
                    PomocneRad.PomocneDropDownList.UstawWybrany(ref radDDLuzytkownicy, idUsera);
                }
                else
                {
                    radDDLuzytkownicy.SelectedIndex = 0;
                }
            }
            catch
            {
                // Load failures are shown on the list through the error provider instead of being
                // thrown.
                errorProvider1.SetError(this.radDDLuzytkownicy, "Błąd odczytu danych");
            }
        }

        private void radBTNloguj_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Convert.ToInt32 turns a null selection into 0, which is then checked like any id.
            id_usera = Convert.ToInt32(radDDLuzytkownicy.SelectedValue);

            if (SprawdzLogin(id_usera, radTBhaslo.Text))
            {
                this.Close();
            }
            else
            {
                errorProvider1.SetError(this.radBTNloguj, "Błąd logowania!\nSprawdź czy jest poprawna nazwa użytkownika i hasło.\nCzy nie jest włączony Capslock.\n");
                // The dialog stays open after a failed attempt, with the password box cleared for
                // a retry.
                radTBhaslo.Text = "";
            }
            Cursor.Current = Cursors.Default;
        }

        private void radBTNanuluj_Click(object sender, EventArgs e)
        {
            // Leaves IsAuthenticated as it was; this button is also the form's CancelButton, so
            // Esc triggers it.
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter triggers Loguj because it is the AcceptButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogowanieGT));
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radDDLuzytkownicy = new Telerik.WinControls.UI.RadDropDownList();
            this.radTBhaslo = new Telerik.WinControls.UI.RadTextBox();
            this.radBTNanuluj = new Telerik.WinControls.UI.RadButton();
            this.radBTNloguj = new Telerik.WinControls.UI.RadButton();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDDLuzytkownicy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTBhaslo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radBTNanuluj)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radBTNloguj)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(12, 22);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(66, 18);
            this.radLabel1.TabIndex = 0;
            this.radLabel1.Text = "Użytkownik:";
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(41, 47);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(37, 18);
            this.radLabel2.TabIndex = 1;
            this.radLabel2.Text = "Hasło:";
            // 
            // radDDLuzytkownicy
            // 
            this.radDDLuzytkownicy.AutoCompleteDisplayMember = null;
            this.radDDLuzytkownicy.AutoCompleteValueMember = null;
            this.radDDLuzytkownicy.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radDDLuzytkownicy.Location = new System.Drawing.Point(90, 20);
            this.radDDLuzytkownicy.Name = "radDDLuzytkownicy";
            this.radDDLuzytkownicy.Size = new System.Drawing.Size(175, 20);
            this.radDDLuzytkownicy.TabIndex = 2;
            this.radDDLuzytkownicy.Text = "Wybierz użytkownika";
            // 
            // radTBhaslo
            // 
            this.radTBhaslo.Location = new System.Drawing.Point(90, 45);
            this.radTBhaslo.Name = "radTBhaslo";
            this.radTBhaslo.PasswordChar = '*';
            this.radTBhaslo.Size = new System.Drawing.Size(175, 20);
            this.radTBhaslo.TabIndex = 3;
            // 
            // radBTNanuluj
            // 
            this.radBTNanuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.radBTNanuluj.Location = new System.Drawing.Point(90, 75);
            this.radBTNanuluj.Name = "radBTNanuluj";
            this.radBTNanuluj.Size = new System.Drawing.Size(80, 24);
            this.radBTNanuluj.TabIndex = 4;
            this.radBTNanuluj.Text = "Anuluj";
            this.radBTNanuluj.Click += new System.EventHandler(this.radBTNanuluj_Click);
            // 
            // radBTNloguj
            // 
            this.radBTNloguj.Location = new System.Drawing.Point(185, 75);
            this.radBTNloguj.Name = "radBTNloguj";
            this.radBTNloguj.Size = new System.Drawing.Size(80, 24);
            this.radBTNloguj.TabIndex = 5;
            this.radBTNloguj.Text = "Loguj";
            this.radBTNloguj.Click += new System.EventHandler(this.radBTNloguj_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // LogowanieGT
            // 
            this.AcceptButton = this.radBTNloguj;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.radBTNanuluj;
            this.ClientSize = new System.Drawing.Size(292, 115);
            this.Controls.Add(this.radBTNloguj);
            this.Controls.Add(this.radBTNanuluj);
            this.Controls.Add(this.radTBhaslo);
            this.Controls.Add(this.radDDLuzytkownicy);
            this.Controls.Add(this.radLabel2);
            this.Controls.Add(this.radLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogowanieGT";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Logowanie do GT";
            this.ThemeName = "ControlDefault";
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDDLuzytkownicy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTBhaslo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radBTNanuluj)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radBTNloguj)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}

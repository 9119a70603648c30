namespace SolveBex
{
    partial class ParametryPolaczeniaGT
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParametryPolaczeniaGT));
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.radBTNrefreshDB = new Telerik.WinControls.UI.RadButton();
            this.radLBLtestSQL = new Telerik.WinControls.UI.RadLabel();
            this.radUserSQLHaslo = new Telerik.WinControls.UI.RadTextBox();
            this.radUserSQL = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radAutentykacja = new Telerik.WinControls.UI.RadCheckBox();
            this.radSerwerSQL = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radGroupBox2 = new Telerik.WinControls.UI.RadGroupBox();
            this.radBTNrefreschUsers = new Telerik.WinControls.UI.RadButton();
            this.radBTNrefreshPodmioty = new Telerik.WinControls.UI.RadButton();
            this.radUzytkownicy = new Telerik.WinControls.UI.RadDropDownList();
            this.radLBLtestUser = new Telerik.WinControls.UI.RadLabel();
            this.radHasloUzytkownika = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.radAutomatycznyLogin = new Telerik.WinControls.UI.RadCheckBox();
            this.radPodmioty = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.radBTNanuluj = new Telerik.WinControls.UI.RadButton();
            this.radBTNzapisz = new Telerik.WinControls.UI.RadButton();
            this.errorProviderPolaczenieSQL = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProviderPolaczenieGT = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
            this.radGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radBTNrefreshDB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLBLtestSQL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radUserSQLHaslo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radUserSQL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radAutentykacja)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radSerwerSQL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox2)).BeginInit();
            this.radGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radBTNrefreschUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radBTNrefreshPodmioty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radUzytkownicy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLBLtestUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radHasloUzytkownika)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radAutomatycznyLogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPodmioty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radBTNanuluj)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radBTNzapisz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderPolaczenieSQL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderPolaczenieGT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radGroupBox1
            // 
            this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox1.Controls.Add(this.radBTNrefreshDB);
            this.radGroupBox1.Controls.Add(this.radLBLtestSQL);
            this.radGroupBox1.Controls.Add(this.radUserSQLHaslo);
            this.radGroupBox1.Controls.Add(this.radUserSQL);
            this.radGroupBox1.Controls.Add(this.radLabel3);
            this.radGroupBox1.Controls.Add(this.radLabel2);
            this.radGroupBox1.Controls.Add(this.radAutentykacja);
            this.radGroupBox1.Controls.Add(this.radSerwerSQL);
            this.radGroupBox1.Controls.Add(this.radLabel1);
            this.radGroupBox1.HeaderText = "Informacje o serwerze SQL";
            this.radGroupBox1.Location = new System.Drawing.Point(10, 10);
            this.radGroupBox1.Name = "radGroupBox1";
            this.radGroupBox1.Size = new System.Drawing.Size(349, 189);
            this.radGroupBox1.TabIndex = 0;
            this.radGroupBox1.Text = "Informacje o serwerze SQL";
            // 
            // radBTNrefreshDB
            // 
            this.radBTNrefreshDB.ButtonElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radBTNrefreshDB.ButtonElement.Font = new System.Drawing.Font("Webdings", 8.25F);
            this.radBTNrefreshDB.ButtonElement.Image = global::SolveBex.Properties.Resources.refresh_icon;
            this.radBTNrefreshDB.ButtonElement.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radBTNrefreshDB.ButtonElement.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.radBTNrefreshDB.Location = new System.Drawing.Point(312, 28);
            this.radBTNrefreshDB.Name = "radBTNrefreshDB";
            this.radBTNrefreshDB.Size = new System.Drawing.Size(19, 21);
            this.radBTNrefreshDB.TabIndex = 6;
            this.radBTNrefreshDB.Text = " ";
            this.radBTNrefreshDB.Click += new System.EventHandler(this.radBTNrefreshDB_Click);
            // 
            // radLBLtestSQL
            // 
            this.radLBLtestSQL.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radLBLtestSQL.ForeColor = System.Drawing.Color.SteelBlue;
            this.radLBLtestSQL.Location = new System.Drawing.Point(10, 160);
            this.radLBLtestSQL.Name = "radLBLtestSQL";
            this.radLBLtestSQL.Size = new System.Drawing.Size(187, 18);
            this.radLBLtestSQL.TabIndex = 5;
            this.radLBLtestSQL.Text = "Sprawdź połączenie z serwerem SQL";
            this.radLBLtestSQL.Click += new System.EventHandler(this.radLBLtestSQL_Click);
            // 
            // radUserSQLHaslo
            // 
            this.radUserSQLHaslo.Location = new System.Drawing.Point(165, 125);
            this.radUserSQLHaslo.Name = "radUserSQLHaslo";
            this.radUserSQLHaslo.PasswordChar = '*';
            this.radUserSQLHaslo.Size = new System.Drawing.Size(165, 20);
            this.radUserSQLHaslo.TabIndex = 4;
            // 
            // radUserSQL
            // 
            this.radUserSQL.Location = new System.Drawing.Point(165, 95);
            this.radUserSQL.Name = "radUserSQL";
            this.radUserSQL.Size = new System.Drawing.Size(165, 20);
            this.radUserSQL.TabIndex = 3;
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(51, 97);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(106, 18);
            this.radLabel3.TabIndex = 1;
            this.radLabel3.Text = "Nazwa użytkownika:";
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(120, 127);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(37, 18);
            this.radLabel2.TabIndex = 1;
            this.radLabel2.Text = "Hasło:";
            // 
            // radAutentykacja
            // 
            this.radAutentykacja.Location = new System.Drawing.Point(40, 70);
            this.radAutentykacja.Name = "radAutentykacja";
            // 
            // 
            // 
            this.radAutentykacja.RootElement.Alignment = System.Drawing.ContentAlignment.TopLeft;
            this.radAutentykacja.Size = new System.Drawing.Size(238, 18);
            this.radAutentykacja.TabIndex = 2;
            this.radAutentykacja.Text = "Autentykacja Windows użytkownika serwera";
            this.radAutentykacja.CheckStateChanged += new System.EventHandler(this.radCBautentykacja_CheckStateChanged);
            // 
            // radSerwerSQL
            // 
            this.radSerwerSQL.AutoCompleteDisplayMember = null;
            this.radSerwerSQL.AutoCompleteValueMember = null;
            this.radSerwerSQL.Location = new System.Drawing.Point(120, 28);
            this.radSerwerSQL.Name = "radSerwerSQL";
            this.radSerwerSQL.Size = new System.Drawing.Size(190, 20);
            this.radSerwerSQL.TabIndex = 1;
            this.radSerwerSQL.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radDDLserwerSQL_SelectedIndexChanged);
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(72, 28);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(45, 18);
            this.radLabel1.TabIndex = 0;
            this.radLabel1.Text = "Serwer:";
            // 
            // radGroupBox2
            // 
            this.radGroupBox2.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox2.Controls.Add(this.radBTNrefreschUsers);
            this.radGroupBox2.Controls.Add(this.radBTNrefreshPodmioty);
            this.radGroupBox2.Controls.Add(this.radUzytkownicy);
            this.radGroupBox2.Controls.Add(this.radLBLtestUser);
            this.radGroupBox2.Controls.Add(this.radHasloUzytkownika);
            this.radGroupBox2.Controls.Add(this.radLabel6);
            this.radGroupBox2.Controls.Add(this.radLabel7);
            this.radGroupBox2.Controls.Add(this.radAutomatycznyLogin);
            this.radGroupBox2.Controls.Add(this.radPodmioty);
            this.radGroupBox2.Controls.Add(this.radLabel8);
            this.radGroupBox2.HeaderText = "Informacje o podmiocie";
            this.radGroupBox2.Location = new System.Drawing.Point(10, 209);
            this.radGroupBox2.Name = "radGroupBox2";
            this.radGroupBox2.Size = new System.Drawing.Size(349, 189);
            this.radGroupBox2.TabIndex = 6;
            this.radGroupBox2.Text = "Informacje o podmiocie";
            // 
            // radBTNrefreschUsers
            // 
            this.radBTNrefreschUsers.ButtonElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radBTNrefreschUsers.ButtonElement.Font = new System.Drawing.Font("Webdings", 8.25F);
            this.radBTNrefreschUsers.ButtonElement.Image = global::SolveBex.Properties.Resources.refresh_icon;
            this.radBTNrefreschUsers.ButtonElement.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radBTNrefreschUsers.ButtonElement.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.radBTNrefreschUsers.Location = new System.Drawing.Point(312, 89);
            this.radBTNrefreschUsers.Name = "radBTNrefreschUsers";
            this.radBTNrefreschUsers.Size = new System.Drawing.Size(19, 21);
            this.radBTNrefreschUsers.TabIndex = 8;
            this.radBTNrefreschUsers.Text = " ";
            this.radBTNrefreschUsers.Click += new System.EventHandler(this.radBTNrefreschUsers_Click);
            // 
            // radBTNrefreshPodmioty
            // 
            this.radBTNrefreshPodmioty.ButtonElement.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radBTNrefreshPodmioty.ButtonElement.Font = new System.Drawing.Font("Webdings", 8.25F);
            this.radBTNrefreshPodmioty.ButtonElement.Image = global::SolveBex.Properties.Resources.refresh_icon;
            this.radBTNrefreshPodmioty.ButtonElement.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radBTNrefreshPodmioty.ButtonElement.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.radBTNrefreshPodmioty.Location = new System.Drawing.Point(312, 28);
            this.radBTNrefreshPodmioty.Name = "radBTNrefreshPodmioty";
            this.radBTNrefreshPodmioty.Size = new System.Drawing.Size(19, 21);
            this.radBTNrefreshPodmioty.TabIndex = 7;
            this.radBTNrefreshPodmioty.Text = " ";
            this.radBTNrefreshPodmioty.Click += new System.EventHandler(this.radBTNrefreshPodmioty_Click);
            // 
            // radUzytkownicy
            // 
            this.radUzytkownicy.AutoCompleteDisplayMember = null;
            this.radUzytkownicy.AutoCompleteValueMember = null;
            this.radUzytkownicy.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radUzytkownicy.Enabled = false;
            this.radUzytkownicy.Location = new System.Drawing.Point(165, 90);
            this.radUzytkownicy.Name = "radUzytkownicy";
            this.radUzytkownicy.Size = new System.Drawing.Size(145, 20);
            this.radUzytkownicy.TabIndex = 6;
            // 
            // radLBLtestUser
            // 
            this.radLBLtestUser.Enabled = false;
            this.radLBLtestUser.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radLBLtestUser.ForeColor = System.Drawing.Color.SteelBlue;
            this.radLBLtestUser.Location = new System.Drawing.Point(10, 160);
            this.radLBLtestUser.Name = "radLBLtestUser";
            this.radLBLtestUser.Size = new System.Drawing.Size(174, 18);
            this.radLBLtestUser.TabIndex = 5;
            this.radLBLtestUser.Text = "Sprawdź logowanie do podmiotu ";
            this.radLBLtestUser.Click += new System.EventHandler(this.radLBLtestUser_Click);
            // 
            // radHasloUzytkownika
            // 
            this.radHasloUzytkownika.Enabled = false;
            this.radHasloUzytkownika.Location = new System.Drawing.Point(165, 120);
            this.radHasloUzytkownika.Name = "radHasloUzytkownika";
            this.radHasloUzytkownika.PasswordChar = '*';
            this.radHasloUzytkownika.Size = new System.Drawing.Size(165, 20);
            this.radHasloUzytkownika.TabIndex = 4;
            // 
            // radLabel6
            // 
            this.radLabel6.Location = new System.Drawing.Point(91, 92);
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.Size = new System.Drawing.Size(66, 18);
            this.radLabel6.TabIndex = 1;
            this.radLabel6.Text = "Użytkownik:";
            // 
            // radLabel7
            // 
            this.radLabel7.Location = new System.Drawing.Point(120, 121);
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.Size = new System.Drawing.Size(37, 18);
            this.radLabel7.TabIndex = 1;
            this.radLabel7.Text = "Hasło:";
            // 
            // radAutomatycznyLogin
            // 
            this.radAutomatycznyLogin.Location = new System.Drawing.Point(40, 65);
            this.radAutomatycznyLogin.Name = "radAutomatycznyLogin";
            // 
            // 
            // 
            this.radAutomatycznyLogin.RootElement.Alignment = System.Drawing.ContentAlignment.TopLeft;
            this.radAutomatycznyLogin.Size = new System.Drawing.Size(283, 18);
            this.radAutomatycznyLogin.TabIndex = 2;
            this.radAutomatycznyLogin.Text = "Zaloguj automatycznie z uprawnieniami użytkownika";
            this.radAutomatycznyLogin.CheckStateChanged += new System.EventHandler(this.radCBautomatycznyLogin_CheckStateChanged);
            // 
            // radPodmioty
            // 
            this.radPodmioty.AutoCompleteDisplayMember = null;
            this.radPodmioty.AutoCompleteValueMember = null;
            this.radPodmioty.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.radPodmioty.Location = new System.Drawing.Point(120, 28);
            this.radPodmioty.Name = "radPodmioty";
            this.radPodmioty.Size = new System.Drawing.Size(190, 20);
            this.radPodmioty.TabIndex = 1;
            this.radPodmioty.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radDDLpodmioty_SelectedIndexChanged);
            this.radPodmioty.Enter += new System.EventHandler(this.radDDLpodmioty_Enter);
            // 
            // radLabel8
            // 
            this.radLabel8.Location = new System.Drawing.Point(63, 28);
            this.radLabel8.Name = "radLabel8";
            this.radLabel8.Size = new System.Drawing.Size(54, 18);
            this.radLabel8.TabIndex = 0;
            this.radLabel8.Text = "Podmiot:";
            // 
            // radBTNanuluj
            // 
            this.radBTNanuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.radBTNanuluj.Location = new System.Drawing.Point(195, 414);
            this.radBTNanuluj.Name = "radBTNanuluj";
            this.radBTNanuluj.Size = new System.Drawing.Size(80, 24);
            this.radBTNanuluj.TabIndex = 7;
            this.radBTNanuluj.Text = "Anuluj";
            this.radBTNanuluj.Click += new System.EventHandler(this.radBTNanuluj_Click);
            // 
            // radBTNzapisz
            // 
            this.radBTNzapisz.Location = new System.Drawing.Point(279, 414);
            this.radBTNzapisz.Name = "radBTNzapisz";
            this.radBTNzapisz.Size = new System.Drawing.Size(80, 24);
            this.radBTNzapisz.TabIndex = 8;
            this.radBTNzapisz.Text = "Zapisz";
            this.radBTNzapisz.Click += new System.EventHandler(this.radBTNzapisz_Click);
            // 
            // errorProviderPolaczenieSQL
            // 
            this.errorProviderPolaczenieSQL.ContainerControl = this;
            // 
            // errorProviderPolaczenieGT
            // 
            this.errorProviderPolaczenieGT.ContainerControl = this;
            // 
            // ParametryPolaczeniaGT
            // 
            this.AcceptButton = this.radBTNzapisz;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.radBTNanuluj;
            this.ClientSize = new System.Drawing.Size(372, 449);
            this.Controls.Add(this.radBTNzapisz);
            this.Controls.Add(this.radBTNanuluj);
            this.Controls.Add(this.radGroupBox2);
            this.Controls.Add(this.radGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParametryPolaczeniaGT";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parametry połączenia do GT";
            this.ThemeName = "ControlDefault";
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
            this.radGroupBox1.ResumeLayout(false);
            this.radGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radBTNrefreshDB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLBLtestSQL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radUserSQLHaslo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radUserSQL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radAutentykacja)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radSerwerSQL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox2)).EndInit();
            this.radGroupBox2.ResumeLayout(false);
            this.radGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radBTNrefreschUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radBTNrefreshPodmioty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radUzytkownicy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLBLtestUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radHasloUzytkownika)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radAutomatycznyLogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPodmioty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radBTNanuluj)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radBTNzapisz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderPolaczenieSQL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderPolaczenieGT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Telerik.WinControls.UI.RadGroupBox radGroupBox1;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadDropDownList radSerwerSQL;
        private Telerik.WinControls.UI.RadCheckBox radAutentykacja;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadTextBox radUserSQL;
        private Telerik.WinControls.UI.RadTextBox radUserSQLHaslo;
        private Telerik.WinControls.UI.RadLabel radLBLtestSQL;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox2;
        private Telerik.WinControls.UI.RadLabel radLBLtestUser;
        private Telerik.WinControls.UI.RadTextBox radHasloUzytkownika;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Telerik.WinControls.UI.RadCheckBox radAutomatycznyLogin;
        private Telerik.WinControls.UI.RadDropDownList radPodmioty;
        private Telerik.WinControls.UI.RadLabel radLabel8;
        private Telerik.WinControls.UI.RadDropDownList radUzytkownicy;
        private Telerik.WinControls.UI.RadButton radBTNanuluj;
        private Telerik.WinControls.UI.RadButton radBTNzapisz;
        private Telerik.WinControls.UI.RadButton radBTNrefreshDB;
        private System.Windows.Forms.ErrorProvider errorProviderPolaczenieSQL;
        private System.Windows.Forms.ErrorProvider errorProviderPolaczenieGT;
        private Telerik.WinControls.UI.RadButton radBTNrefreschUsers;
        private Telerik.WinControls.UI.RadButton radBTNrefreshPodmioty;

    }
}

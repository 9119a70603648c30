/*
 * Integration tests for the database side of the library, run against the shared SQL Server
 * fixture of the SerwerSql collection. Each licence test gets its own new database with
 * Licencje.sql installed, so licence rows never carry over between tests. The tests cover reading
 * the company name and NIP, saving and reading licences and their user lists, the SqlException
 * raised when the licence table is missing, and how the installer carries on past a failing batch.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using SolveBex;
using Xunit;

namespace SolveBex.Tests
{
    /// <summary>
    /// Shares one SerwerSql fixture with the other classes in this collection; xUnit runs the tests
    /// of one collection one after another, never in parallel.
    /// </summary>
    [Collection("SerwerSql")]
    public class BazaDanychTests
    {
        private readonly SerwerSql serwer;

        public BazaDanychTests(SerwerSql serwer)
        {
            this.serwer = serwer;
        }

        /// <summary>
        /// Every call creates a fresh database, and the assert stops the test at once if installing
        /// the schema reports failure.
        /// </summary>
        private string BazaZeSchematem()
        {
            string baza = serwer.NowaBaza();
            using (var polaczenie = new SqlConnection(baza))
            {
                polaczenie.Open();
                Assert.True(new Instalator().InstallSQLScript(File.ReadAllText("Licencje.sql"), polaczenie));
            }
            return baza;
        }

        [Fact]
        public void DaneFirmyZBazyPodmiotu()
        {
            // GT_Firma is a ready database on the fixture server, and its NIP is expected back as
            // digits without dashes.
            string firma = serwer.Polaczenie("GT_Firma");
            Assert.Equal("Przedsiębiorstwo Handlowe Bex Sp. z o.o.", Pomocne.DajNazwe(firma));
            Assert.Equal("5251234567", Pomocne.DajNIP(firma));
        }

        [Fact]
        public void LicencjaZapisanaWBazieJestOdczytywana()
        {
            string baza = BazaZeSchematem();
            var licencja = new Licencja("525-123-45-67", "Program", "1.0");
            // Two licences for different programs are saved, and the read below must pick the row
            // for this object's program and version, which is the first one.
            Assert.True(licencja.ZapiszLicencjeDB(baza, "Program", "1.0", false, "KLUCZ-1", new DateTime(2027, 3, 31), 4, "NR-7", "Dystrybutor"));
            Assert.True(licencja.ZapiszLicencjeDB(baza, "Inny", "1.0", true, "KLUCZ-2", new DateTime(2028, 1, 1), 1, "NR-8", "Dystrybutor"));

            Assert.True(licencja.WczytajDaneLicencjiDB(baza, false));
            Assert.Equal("NR-7", licencja.DajNrLicencji);
            // A licence saved with false in the demo argument is expected to read back as a term
            // licence, and its date as yyyy-MM-dd.
            Assert.Equal("Licencja terminowa", licencja.DajTypLicencji);
            Assert.Equal("2027-03-31", licencja.DajDateLicencji);
            Assert.Equal(4, licencja.DajIloscStanowisk);
            Assert.Equal("Dystrybutor", licencja.Dystrybutor);
            Assert.Equal(2, licencja.ver);
            Assert.Equal("KLUCZ-1", licencja.PobierzLicencjeDB(baza, "Program", "1.0"));
            // A program version with no row gives an empty string, not null, and the next line
            // shows that loading it returns false.
            Assert.Equal("", licencja.PobierzLicencjeDB(baza, "Program", "2.0"));
            Assert.False(new Licencja("", "Program", "2.0").WczytajDaneLicencjiDB(baza, false));
        }

        [Fact]
        public void UzytkownicyLicencjiSaZapisywaniWBazie()
        {
            string baza = BazaZeSchematem();
            var licencja = new Licencja("525-123-45-67", "Program", "1.0");
            licencja.ZapiszLicencjeDB(baza, "Program", "1.0", true, "", new DateTime(2027, 1, 1), 2, "NR-1", "");
            licencja.WczytajDaneLicencjiDB(baza, false);

            // Adding user 5 twice leaves a single entry, as the stored list "5|" shows below; user
            // 7 is added and then removed.
            Assert.True(licencja.DodajUseraDlaLicencjiDB(baza, 5));
            Assert.True(licencja.DodajUseraDlaLicencjiDB(baza, 5));
            Assert.True(licencja.DodajUseraDlaLicencjiDB(baza, 7));
            Assert.True(licencja.UsunUseraDlaLicencjiDB(baza, 7));

            var odczytana = new Licencja("525-123-45-67", "Program", "1.0");
            Assert.True(odczytana.WczytajDaneLicencjiDB(baza, false));
            Assert.Equal("5|", odczytana.DajUzytkownikow);
            // null is passed where a connection is taken, so the answer comes from the list loaded
            // by WczytajDaneLicencjiDB.
            Assert.True(odczytana.CzyUserMaLicencje(null, 5));
            Assert.False(odczytana.CzyUserMaLicencje(null, 7));

            // The whole list is replaced by "3|9|", and the licence date read afterwards shows
            // that the other fields are kept.
            Assert.True(odczytana.ZapiszUserowLicencji(baza, "3|9|"));
            odczytana.WczytajDaneLicencjiDB(baza, false);
            Assert.Equal("3|9|", odczytana.DajUzytkownikow);
            Assert.Equal("2027-01-01", odczytana.DajDateLicencji);
        }

        [Fact]
        public void WczytanieLicencjiZBazyBezSchematuRzucaSqlException()
        {
            var licencja = new Licencja("525-123-45-67", "Program", "1.0");
            // GT_Archiwum has no licence schema; SQL Server error 208 means an invalid object
            // name, so the missing table surfaces as an exception rather than a false result.
            var ex = Assert.Throws<SqlException>(() => licencja.WczytajDaneLicencjiDB(serwer.Polaczenie("GT_Archiwum"), false));
            Assert.Equal(208, ex.Number);
        }

        [Fact]
        public void InstalatorWykonujeCzesciPoBlednejIZwracaFalse()
        {
            // Three batches separated by "GO--" lines, the middle one inserting into a missing
            // table. Trace: Czesci is created, the insert into Brak fails, the last batch still
            // inserts 3 and multiplies it by 10, so Nr reads 30 while the method returns false.
            string skrypt = "CREATE TABLE Czesci (Nr int)\nGO--\nINSERT INTO Brak VALUES (1)\nGO--\nINSERT INTO Czesci VALUES (3)\nUPDATE Czesci SET Nr = Nr * 10";
            string plik = Path.GetTempFileName();
            // The same script, with table Plik, is written one encrypted line at a time, so
            // InstallScript reads a file in which each line is encrypted separately.
            File.WriteAllLines(plik, Array.ConvertAll(skrypt.Replace("Czesci", "Plik").Split('\n'), Pomocne.Szyfrujv2));
            using (var polaczenie = new SqlConnection(serwer.NowaBaza()))
            {
                polaczenie.Open();
                Assert.False(new Instalator().InstallSQLScript(skrypt, polaczenie));
                Assert.False(new Instalator().InstallScript(plik, polaczenie));
                Assert.Equal(30, new SqlCommand("SELECT Nr FROM Czesci", polaczenie).ExecuteScalar());
                Assert.Equal(30, new SqlCommand("SELECT Nr FROM Plik", polaczenie).ExecuteScalar());
            }
            File.Delete(plik);
        }
    }
}

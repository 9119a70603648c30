/*
 * Runs a Python SQL server script as a child process that an xUnit test collection shares. It
 * reads the chosen port from the script's first output line and builds connection strings from it.
 * Each test can call NowaBaza to get its own database. Disposal clears the client pools, then
 * kills the process.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace SolveBex.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in (stubs/sqlserver) with the host's data script on a free port.
    /// The address comes from the setting SOLVEBEX_SQL_HOST (this machine's loopback by default).
    /// </summary>
    public sealed class SerwerSql : IDisposable
    {
        public const string Login = "sa";
        public const string Haslo = "Testy_2026";
        private readonly Process proces;
        private int licznik;

        public SerwerSql()
        {
            Host = Environment.GetEnvironmentVariable("SOLVEBEX_SQL_HOST") ?? "127.0.0.1";
            string katalog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sqlserver");
            // Port 0 lets the script pick a free port, and redirected stdout lets the constructor
            // read which one it picked.
            var start = new ProcessStartInfo("python3",
                string.Format("serwer_sql.py --host {0} --port 0 --login {1} --password {2} --script dane_gt.sql", Host, Login, Haslo))
            {
                WorkingDirectory = katalog,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            proces = Process.Start(start);
            string wiersz = proces.StandardOutput.ReadLine();
            // Skips the first five characters of the first line, so "port 51234" gives 51234.
            Port = int.Parse(wiersz.Substring("port ".Length));
        }

        public string Host { get; private set; }
        public int Port { get; private set; }
        public string Serwer { get { return Host + "," + Port; } }

        public string Polaczenie(string baza, string haslo = Haslo)
        {
            return string.Format("Data Source={0};Initial Catalog={1};User ID={2};Password={3}", Serwer, baza, Login, haslo);
        }

        /// <summary>A new empty database, so that each test keeps its own data.</summary>
        public string NowaBaza()
        {
            // Interlocked keeps names unique even when tests run in parallel, giving Testy1,
            // Testy2 and so on.
            string nazwa = "Testy" + System.Threading.Interlocked.Increment(ref licznik);
            // An empty catalog connects to the login's default database so that CREATE DATABASE
            // can run.
            using (var polaczenie = new SqlConnection(Polaczenie("")))
            {
                polaczenie.Open();
                new SqlCommand("CREATE DATABASE " + nazwa, polaczenie).ExecuteNonQuery();
            }
            return Polaczenie(nazwa);
        }

        public void Dispose()
        {
            // Pools are cleared first so that no pooled connection still points at the killed
            // process.
            SqlConnection.ClearAllPools();
            proces.Kill();
            proces.Dispose();
        }
    }

    /// <summary>
    /// Tests marked with this collection name share one server instance.
    /// </summary>
    [CollectionDefinition("SerwerSql")]
    public class SerwerSqlKolekcja : ICollectionFixture<SerwerSql>
    {
    }
}

/*
 * Tests licence-key checks that need no database, passing null where a connection is taken. Keys
 * are made by encrypting with Szyfrujv2 text whose fields are separated by '|': the first holds
 * the NIP without dashes, the second a date and the seventh the seat count.
 */
using System;
using SolveBex;
using Xunit;

namespace SolveBex.Tests
{
    // No key made here passes: each is refused for every NIP, program and date.
    public class LicencjaTests
    {
        private readonly Licencja licencja = new Licencja("555-444-33-22", "Program", "1.0");

        [Fact]
        public void PustyKluczToLicencjaDemo()
        {
            // An empty key counts as a demo licence, so the check returns true instead of
            // throwing.
            Assert.True(licencja.SprawdzLicencje(null, "", false));
        }

        [Fact]
        public void KluczInnegoNIPuLubPrzeterminowanyJestOdrzucany()
        {
            // The NIP 1112223344 differs from 555-444-33-22 with its dashes removed, so the key is
            // refused before its date is checked.
            Exception nip = Assert.Throws<Exception>(() => licencja.SprawdzLicencje(null, Pomocne.Szyfrujv2("1112223344"), false));
            Assert.StartsWith("Niezgodny NIP", nip.Message);

            string przeterminowany = Pomocne.Szyfrujv2("5554443322|2001-01-01|T|Program|1.0||1");
            Exception data = Assert.Throws<Exception>(() => licencja.SprawdzLicencje(null, przeterminowany, false));
            Assert.StartsWith("Ważność licencji", data.Message);
        }

        [Fact]
        public void InnaIloscStanowiskJestOdrzucana()
        {
            // Only the seventh field is filled: 3 requested seats against 5 in the key produce
            // exactly this message.
            Exception ex = Assert.Throws<Exception>(() => licencja.SprawdzIloscStanowisk(null, Pomocne.Szyfrujv2("||||||5"), 3, false));
            Assert.Equal("Niezgodna ilość stanowisk: '3'<>'5'", ex.Message);
        }

        [Fact]
        public void SerwerLicencjiOdmawiaKlucza()
        {
            Assert.ThrowsAny<Exception>(() => licencja.PobierzKluczDla("LIC-0001"));
        }
    }
}

/*
 * Tests the static text helpers in Pomocne and the list item ItemObject without any database or
 * window. Both cipher pairs must round-trip Polish letters and '|', give different ciphertexts for
 * the same text, and return an empty string for null or malformed input. Month names cover 1 to 12
 * only.
 */
using SolveBex;
using Xunit;

namespace SolveBex.Tests
{
    public class PomocneTests
    {
        [Fact]
        public void ObieWersjeOdwracajaSzyfrIOdrzucajaZlyTekst()
        {
            const string tekst = "Zażółć gęślą jaźń|123";
            Assert.Equal(tekst, Pomocne.Deszyfruj(Pomocne.Szyfruj(tekst)));
            Assert.Equal(tekst, Pomocne.Deszyfrujv2(Pomocne.Szyfrujv2(tekst)));
            Assert.NotEqual(Pomocne.Szyfruj(tekst), Pomocne.Szyfrujv2(tekst));
            Assert.Equal("", Pomocne.Deszyfrujv2("to nie jest base64!"));
            Assert.Equal("", Pomocne.Deszyfruj(null));
        }

        [Fact]
        public void NazwaMiesiacaZnaDwanascieMiesiecy()
        {
            Assert.Equal("Styczeń", Pomocne.NazwaMiesiaca(1));
            Assert.Equal("Grudzień", Pomocne.NazwaMiesiaca(12));
            Assert.Equal("Brak takiego miesiąca", Pomocne.NazwaMiesiaca(0));
            Assert.Equal("Brak takiego miesiąca", Pomocne.NazwaMiesiaca(13));
        }

        [Fact]
        public void ItemObjectJestPokazywanyKluczem()
        {
            var element = new ItemObject("Kowalski Jan", 1);
            Assert.Equal("Kowalski Jan", element.ToString());
            // The item's hash code is that of its display text, so two items with the same text
            // and different values hash alike.
            Assert.Equal("Kowalski Jan".GetHashCode(), element.GetHashCode());
            Assert.Equal("", new ItemObject().ToString());
        }
    }
}

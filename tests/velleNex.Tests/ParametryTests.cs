/*
 * Saves a ParametryClass with a known set of options, reads it back through DajParametry, and
 * compares every public property of the two objects.
 */
using velleNex.Models;
using Xunit;

namespace velleNex.Tests
{
    public class ParametryTests
    {
        [Fact]
        public void OpcjeImportuZapisaneWracajaPoOdczycie()
        {
            var zapisane = new ParametryClass
            {
                SciezkaDoPliku = "C:\\dane\\towary.xlsx",
                ConnectionStringExcel = "Provider=x;",
                AktualizacjaCechy = true,
                AktualizacjaZdjecia = false,
                AktualizacjaDostawcy = true,
                WyszukajPoSymbolu = false,
                AktualizacjaUsunGrupyJpk = true,
                AktualizacjaUsunProducenta = false,
                AktualizacjaUsunOdbiorce = true,
                AktualizacjaKodyKreskowe = false,
                DodawanieCechy = true,
                DodawanieGrup = false,
                DodawajNowaJM = true,
                WyszykujPoKodzieKreskowym = true,
                WyszykujPoPodstawowymKodzieKreskowym = false
            };

            ParametryClass.ZapiszParametry(zapisane);
            ParametryClass odczytane = ParametryClass.DajParametry();

            // Compares boxed values with Equals, and the property name is the failure message.
            // Properties left out of the initializer are compared too, with their defaults, so a
            // property that saving does not keep fails here by name.
            foreach (var p in typeof(ParametryClass).GetProperties())
                Assert.True(Equals(p.GetValue(zapisane), p.GetValue(odczytane)), p.Name);
        }
    }
}

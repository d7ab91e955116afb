/*
 * Checks counterparty lookup against a temporary host data file. The test overwrites the file with
 * two Podmiot entries, starts the Sfera session on it, and searches by symbol, name and NIP. At
 * the end it closes the session and writes the saved text back.
 */
using System.IO;
using NexoHelperClass.Core;
using Xunit;
using NexoHelper = NexoHelperClass.Core.NexoHelperClass;

namespace velleNex.Tests
{
    /// <summary>
    /// xUnit runs classes of one collection one after another, so this class does not run in
    /// parallel with others in the Sfera collection while it swaps the shared file.
    /// </summary>
    [Collection("Sfera")]
    public class KontrahenciTests
    {
        [Fact]
        public void KontrahentSzukajPoSymboluNazwieINipie()
        {
            string plik = InsERT.DaneHosta.Plik;
            string zapisany = File.ReadAllText(plik);
            File.WriteAllText(plik, @"<Sfera serwer=""SRV"" baza=""Nexo"">
  <Podmiot symbol=""DOST1"" nazwa=""Hurtownia Alfa"" nip=""5260001122"" />
  <Podmiot symbol=""PROD"" nazwa=""Fabryka Beta"" nip=""7770003344"" />
</Sfera>");
            try
            {
                NexoHelper.UruchomSfere("SRV", "Nexo", true);

                Assert.Equal("Hurtownia Alfa", NexoHelper.Kontrahent_Szukaj("DOST1", NexoRozpoznajKontrahentaPo.Symbol).Nazwa);
                Assert.Equal("PROD", NexoHelper.Kontrahent_Szukaj("Fabryka Beta", NexoRozpoznajKontrahentaPo.Nazwa).Symbol);
                Assert.Equal("DOST1", NexoHelper.Kontrahent_Szukaj("5260001122", NexoRozpoznajKontrahentaPo.NIP).Symbol);
                // A search matches only the field it is told to use: the symbol DOST1 looked up as
                // a NIP finds nothing and gives null.
                Assert.Null(NexoHelper.Kontrahent_Szukaj("DOST1", NexoRozpoznajKontrahentaPo.NIP));
                Assert.Null(NexoHelper.Kontrahent_Szukaj("Gamma", NexoRozpoznajKontrahentaPo.Nazwa));
            }
            finally
            {
                // Runs even when an assertion fails, so the session is closed and the file
                // restored.
                NexoHelper.ZakonczSfere();
                File.WriteAllText(plik, zapisany);
            }
        }
    }
}

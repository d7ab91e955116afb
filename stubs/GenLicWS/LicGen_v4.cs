// Stand-in for the licence web service and its client, which can't be had here: it always refuses.
// No licence is granted and no purchase is registered.
using System;

namespace DlaNexo_WPF.GenLicWS_v4
{
    public class OdpowiedzLicencji
    {
        public bool Przyznana { get; set; }
        public string Komunikat { get; set; }
        public string Licencja { get; set; }
        public bool CzyDemo { get; set; }
        public DateTime DataWaznosci { get; set; }
        public int IleStanowisk { get; set; }
        public string NrLicencji { get; set; }
        public string DaneDystrybutora { get; set; }
    }

    public class LicGen_v4
    {
        private const string Odmowa = "Serwer licencji odmówił: brak licencji dla tego programu i NIP.";

        public Guid StartTransakcji(string guidProgramu, string nip, string operatorProgramu, string opis)
        {
            throw new InvalidOperationException(Odmowa);
        }

        public OdpowiedzLicencji PobierzLicencje(string guidProgramu, string nip, string program, string wersja)
        {
            return new OdpowiedzLicencji { Przyznana = false, Komunikat = Odmowa };
        }
    }
}

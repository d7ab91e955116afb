/*
 * Holds the import switches, a file path and an Excel connection string, and copies them to and
 * from the application's Settings.Default store. ZapiszParametry writes every value and then calls
 * Save, while DajParametry builds a new instance from the stored values. Both methods swallow any
 * exception, so a failure gives a partial result and no error.
 */
using velleNex.Properties;

namespace velleNex.Models
{
    public class ParametryClass
    {
        /// <summary>
        /// Four properties map to settings with different names. AktualizacjaCechy,
        /// AktualizacjaZdjecia and AktualizacjaDostawcy map to the AktualizacjaUsun… settings, and
        /// WyszukajPoSymbolu maps to WyszykujPoSymbolu. Renaming either side means editing both
        /// methods.
        /// </summary>
        public bool AktualizacjaCechy { get; set; }
        public bool AktualizacjaZdjecia { get; set; }
        public bool AktualizacjaDostawcy { get; set; }
        public bool WyszukajPoSymbolu { get; set; }
        public bool AktualizacjaUsunGrupyJpk { get; set; }
        public bool AktualizacjaUsunProducenta { get; set; }
        public bool AktualizacjaUsunOdbiorce { get; set; }
        public bool AktualizacjaKodyKreskowe { get; set; }
        public bool DodawanieCechy { get; set; }
        public bool DodawanieGrup { get; set; }
        public bool DodawajNowaJM { get; set; }
        public bool WyszykujPoKodzieKreskowym { get; set; }
        public bool WyszykujPoPodstawowymKodzieKreskowym { get; set; }

        public string SciezkaDoPliku { get; set; }
        public string ConnectionStringExcel { get; set; }

        /// <summary>
        /// If PC is null, the first assignment throws, the catch swallows it and nothing is saved.
        /// If a later assignment throws, the values set before it remain changed in memory, but
        /// Save is never reached.
        /// </summary>
        public static void ZapiszParametry(ParametryClass PC)
        {
            try
            {
                Settings.Default.SciezkaDoPliku = PC.SciezkaDoPliku;
                Settings.Default.ConnectionStringExcel = PC.ConnectionStringExcel;
                Settings.Default.AktualizacjaUsunCechy = PC.AktualizacjaCechy;
                Settings.Default.AktualizacjaUsunZdjecia = PC.AktualizacjaZdjecia;
                Settings.Default.AktualizacjaUsunDostawce = PC.AktualizacjaDostawcy;
                Settings.Default.WyszykujPoSymbolu= PC.WyszukajPoSymbolu;

                Settings.Default.AktualizacjaUsunGrupyJpk = PC.AktualizacjaUsunGrupyJpk;
                Settings.Default.AktualizacjaUsunProducenta = PC.AktualizacjaUsunProducenta;
                Settings.Default.AktualizacjaUsunOdbiorce = PC.AktualizacjaUsunOdbiorce;
                Settings.Default.AktualizacjaKodyKreskowe = PC.AktualizacjaKodyKreskowe;
                Settings.Default.DodawanieCechy = PC.DodawanieCechy;
                Settings.Default.DodawanieGrup = PC.DodawanieGrup;
                Settings.Default.DodawajNowaJM = PC.DodawajNowaJM;
                Settings.Default.WyszykujPoKodzieKreskowym = PC.WyszykujPoKodzieKreskowym;
                Settings.Default.WyszykujPoPodstawowymKodzieKreskowym = PC.WyszykujPoPodstawowymKodzieKreskowym;
                // Only this call persists the values. The assignments above change the in-memory
                // settings and nothing else.
                Settings.Default.Save();
            }
            catch { }
        }

        /// <summary>
        /// On any exception, the instance is returned holding the values read so far, with the
        /// defaults false or null for the rest.
        /// </summary>
        public static ParametryClass DajParametry()
        {
            ParametryClass _PC = new ParametryClass();
            try
            {
                _PC.SciezkaDoPliku = Settings.Default.SciezkaDoPliku;
                _PC.ConnectionStringExcel = Settings.Default.ConnectionStringExcel;
                _PC.AktualizacjaCechy = Settings.Default.AktualizacjaUsunCechy;
                _PC.AktualizacjaZdjecia = Settings.Default.AktualizacjaUsunZdjecia;
                _PC.AktualizacjaDostawcy = Settings.Default.AktualizacjaUsunDostawce;
                _PC.WyszukajPoSymbolu = Settings.Default.WyszykujPoSymbolu;

                _PC.AktualizacjaUsunGrupyJpk = Settings.Default.AktualizacjaUsunGrupyJpk;
                _PC.AktualizacjaUsunProducenta = Settings.Default.AktualizacjaUsunProducenta;
                _PC.AktualizacjaUsunOdbiorce = Settings.Default.AktualizacjaUsunOdbiorce;
                _PC.AktualizacjaKodyKreskowe = Settings.Default.AktualizacjaKodyKreskowe;
                _PC.DodawanieCechy = Settings.Default.DodawanieCechy;
                _PC.DodawanieGrup = Settings.Default.DodawanieGrup;
                _PC.DodawajNowaJM = Settings.Default.DodawajNowaJM;
                _PC.WyszykujPoKodzieKreskowym = Settings.Default.WyszykujPoKodzieKreskowym;
                _PC.WyszykujPoPodstawowymKodzieKreskowym = Settings.Default.WyszykujPoPodstawowymKodzieKreskowym;
            }
            catch { }

            return _PC;
        }

    }
}

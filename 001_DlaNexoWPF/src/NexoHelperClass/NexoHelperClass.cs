/*
 * Keeps one static Sfera handle for the program and wraps a few operations on it. Each
 * UruchomSfere overload disposes any previous handle before creating a new one, so at most one
 * session is held, and ZakonczSfere clears it. PodajPolaczenie, ZalogujOperatoraSfery,
 * Kontrahent_Szukaj and AccessorPolWlasnychAsortyment read Sfera without a null check. They
 * therefore need a started session first.
 */
using System.Data.SqlClient;
using System.Linq;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Narzedzia.PolaWlasne2.Zaawansowane;

namespace NexoHelperClass.Core
{
    /// <summary>
    /// Selects which Podmiot field Kontrahent_Szukaj compares with the search text; any value other
    /// than Symbol and Nazwa compares NIP.
    /// </summary>
    public enum NexoRozpoznajKontrahentaPo
    {
        Symbol,
        Nazwa,
        NIP
    }

    /// <summary>
    /// Pomocnik programu nad Sferą: jedna uruchomiona sesja na raz.
    /// </summary>
    public static class NexoHelperClass
    {
        public static InsERT.Moria.Sfera.Uchwyt Sfera { get; private set; }

        /// <summary>
        /// Uruchamia Sferę dla bieżącego połączenia hosta (logowanie z launchera).
        /// </summary>
        public static void UruchomSfere()
        {
            ZakonczSfere();
            // Takes the host's current connection instead of an explicit server, database and
            // credentials.
            Sfera = InsERT.Moria.Sfera.Uchwyt.BiezacePolaczenie();
        }

        public static void UruchomSfere(string serwer, string baza, bool autentykacjaWindows, string user = "", string haslo = "")
        {
            ZakonczSfere();
            Sfera = new InsERT.Moria.Sfera.Uchwyt(serwer, baza, autentykacjaWindows, user, haslo);
        }

        public static bool CzySferaUruchomiona()
        {
            return Sfera != null;
        }

        public static void ZakonczSfere()
        {
            // The null-conditional call lets this run when no session exists, and the field is
            // reset so CzySferaUruchomiona then returns false.
            Sfera?.Dispose();
            Sfera = null;
        }

        /// <summary>
        /// Nowe, nieotwarte połączenie do bazy uruchomionej Sfery.
        /// </summary>
        public static SqlConnection PodajPolaczenie()
        {
            var csb = new SqlConnectionStringBuilder
            {
                DataSource = Sfera.Serwer,
                InitialCatalog = Sfera.Baza,
                IntegratedSecurity = Sfera.AutentykacjaWindows
            };
            // With Windows authentication no login or password goes into the string; otherwise
            // null values become empty strings.
            if (!Sfera.AutentykacjaWindows)
            {
                csb.UserID = Sfera.Uzytkownik ?? "";
                csb.Password = Sfera.Haslo ?? "";
            }
            // The connection is returned unopened; the caller opens and disposes it.
            return new SqlConnection(csb.ConnectionString);
        }

        public static bool ZalogujOperatoraSfery(string login, string haslo)
        {
            return Sfera.ZalogujOperatora(login, haslo);
        }

        /// <summary>
        /// Podmiot, którego symbol, nazwa lub NIP jest równy tekstowi; null, gdy takiego nie ma.
        /// </summary>
        public static Podmiot Kontrahent_Szukaj(string tekst, NexoRozpoznajKontrahentaPo po)
        {
            // ToList loads every Podmiot into memory before matching. The comparison is an exact,
            // case-sensitive string equality, and when several records match, the first in list
            // order is returned.
            return Sfera.PodajObiektTypu<InsERT.Moria.Klienci.IPodmioty>().Dane.Wszystkie().ToList()
                .FirstOrDefault(p => (po == NexoRozpoznajKontrahentaPo.Symbol ? p.Symbol : po == NexoRozpoznajKontrahentaPo.Nazwa ? p.Nazwa : p.NIP) == tekst);
        }

        public static AccessorPolWlasnych AccessorPolWlasnychAsortyment(Asortyment asortyment)
        {
            return new AccessorPolWlasnych(Sfera, asortyment);
        }
    }
}

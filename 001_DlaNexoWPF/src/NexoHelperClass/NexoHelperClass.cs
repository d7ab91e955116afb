using System.Data.SqlClient;

namespace NexoHelperClass.Core
{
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
            if (!Sfera.AutentykacjaWindows)
            {
                csb.UserID = Sfera.Uzytkownik ?? "";
                csb.Password = Sfera.Haslo ?? "";
            }
            return new SqlConnection(csb.ConnectionString);
        }

        public static bool ZalogujOperatoraSfery(string login, string haslo)
        {
            return Sfera.ZalogujOperatora(login, haslo);
        }
    }
}

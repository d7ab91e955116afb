// Stand-in for the ERP's Sfera SDK (a host program): a session for a server and a database that
// checks operators' passwords against the host's data file and hands out business objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace InsERT.Moria.Sfera
{
    public class Uchwyt : IDisposable
    {
        private readonly XElement dane;
        private readonly Dictionary<Type, object> obiekty = new Dictionary<Type, object>();

        public Uchwyt(string serwer, string baza, bool autentykacjaWindows, string uzytkownik, string haslo)
        {
            dane = DaneHosta.Wczytaj();
            Serwer = serwer;
            Baza = baza;
            AutentykacjaWindows = autentykacjaWindows;
            Uzytkownik = uzytkownik;
            Haslo = haslo;
        }

        /// <summary>
        /// Sesja dla bieżącego połączenia hosta.
        /// </summary>
        public static Uchwyt BiezacePolaczenie()
        {
            XElement host = DaneHosta.Wczytaj();
            return new Uchwyt((string)host.Attribute("serwer"), (string)host.Attribute("baza"),
                (bool?)host.Attribute("autentykacjaWindows") ?? true, (string)host.Attribute("uzytkownik"), (string)host.Attribute("haslo"));
        }

        public string Serwer { get; }
        public string Baza { get; }
        public bool AutentykacjaWindows { get; }
        public string Uzytkownik { get; }
        public string Haslo { get; }
        public string Operator { get; private set; }

        public bool SprawdzHaslo(string login, string haslo)
        {
            return dane.Elements("Operator").Any(o => (string)o.Attribute("login") == login && ((string)o.Attribute("haslo") ?? "") == (haslo ?? ""));
        }

        public bool ZalogujOperatora(string login, string haslo)
        {
            if (!SprawdzHaslo(login, haslo))
                return false;
            Operator = login;
            return true;
        }

        public T PodajObiektTypu<T>()
        {
            if (!obiekty.TryGetValue(typeof(T), out object obiekt))
                throw new NotSupportedException("Brak obiektu typu " + typeof(T).Name);
            return (T)obiekt;
        }

        public void Dispose()
        {
            obiekty.Clear();
            Operator = null;
        }
    }
}

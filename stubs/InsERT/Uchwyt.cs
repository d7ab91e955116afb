// Stand-in for the ERP's Sfera SDK (a host program): a session for a server and a database that
// checks operators' passwords against the host's data file and hands out business objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using InsERT.Moria.Asortymenty;
using InsERT.Moria.CennikiICeny;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Narzedzia.PolaWlasne2.Zaawansowane;
using InsERT.Moria.PolaWlasne2;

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

            // rejestry startują z danych hosta
            var cenniki = new ICenniki(Wczytaj("Cennik", e => new Cennik { Tytul = (string)e.Attribute("tytul") }));
            Zarejestruj(cenniki);
            Zarejestruj(new IPozycjeCennika());
            var jednostki = new IJednostkiMiar(Wczytaj("JednostkaMiary", e => new JednostkaMiary { Symbol = (string)e.Attribute("symbol"), Nazwa = (string)e.Attribute("nazwa") }));
            Zarejestruj(jednostki);
            Zarejestruj(new IAsortymenty(Wczytaj("Asortyment", e => new Asortyment { Symbol = (string)e.Attribute("symbol"), Nazwa = (string)e.Attribute("nazwa") }), cenniki, jednostki));
            Zarejestruj(new IGrupyAsortymentu(Wczytaj("GrupaAsortymentu", e => new GrupaAsortymentu { Nazwa = (string)e.Attribute("nazwa") })));
            Zarejestruj(new ICechyAsortymentu(Wczytaj("CechaAsortymentu", e => new CechaAsortymentu { Nazwa = (string)e.Attribute("nazwa") })));
            Zarejestruj(new ISzablonyAsortymentu());
            Zarejestruj(new IRodzajeAsortymentu());
            Zarejestruj(new Waluty.IWaluty(Wczytaj("Waluta", e => new Waluta { Symbol = (string)e.Attribute("symbol"), Nazwa = (string)e.Attribute("nazwa") })));
            Zarejestruj(new Slowniki.IStawkiVat());
            Zarejestruj(new Klienci.IPodmioty(Wczytaj("Podmiot", e => new Podmiot { Symbol = (string)e.Attribute("symbol"), Nazwa = (string)e.Attribute("nazwa"), NIP = (string)e.Attribute("nip") })));
            Zarejestruj(new ModelOrganizacyjny.IMagazyny(Wczytaj("Magazyn", e => new Magazyn { Symbol = (string)e.Attribute("symbol"), Nazwa = (string)e.Attribute("nazwa") })));
            Zarejestruj(new IZaawansowanePolaWlasne(Wczytaj("PoleWlasne", e => new IZaawansowanePoleWlasne
            {
                Nazwa = (string)e.Attribute("nazwa"),
                Typ = (TypSkalarnyZaawansowanegoPolaWlasnego)Enum.Parse(typeof(TypSkalarnyZaawansowanegoPolaWlasnego), (string)e.Attribute("typ") ?? "Tekst"),
                RodzajSlownika = (RodzajSlownikowegoZrodlaDanych)Enum.Parse(typeof(RodzajSlownikowegoZrodlaDanych), (string)e.Attribute("slownik") ?? "Brak"),
                JestReferencjaDoSlownika = e.Attribute("slownik") != null,
                SlownikSystemowy = (string)e.Attribute("slownikSystemowy"),
                wartosci = Wczytaj(e, "Wartosc", w => new ElementSlownikowegoZrodlaDanych<string> { Klucz = (string)w.Attribute("klucz"), Wartosc = w.Value }).ToList()
            })));
        }

        private IEnumerable<T> Wczytaj<T>(string element, Func<XElement, T> nowy)
        {
            return Wczytaj(dane, element, nowy);
        }

        private static IEnumerable<T> Wczytaj<T>(XElement rodzic, string element, Func<XElement, T> nowy)
        {
            return rodzic.Elements(element).Select(nowy).ToList();
        }

        private void Zarejestruj<T>(T obiekt)
        {
            obiekty[typeof(T)] = obiekt;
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

        public bool SprawdzHaslo(string login, string haslo)
        {
            return dane.Elements("Operator").Any(o => (string)o.Attribute("login") == login && ((string)o.Attribute("haslo") ?? "") == (haslo ?? ""));
        }

        public bool ZalogujOperatora(string login, string haslo)
        {
            return SprawdzHaslo(login, haslo);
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
        }
    }
}
